/*
 * Gives a class JSON save and load to a file name.sav under the internal storage path. T is the
 * type Load produces, which is the derived class itself in MeshStateData. Load returns null when
 * the file is missing, when opening or parsing throws (the exception is logged), or when the
 * result is not a T. Save does not catch errors. All three methods build the path the same way, so
 * they must change together.
 */
using Hive.IO.DataProviders;
using Hive.Serializers;
using System;
using System.IO;
using UnityEngine;

namespace PolyArtbook.Serialization
{
    public class Serializable<T> where T : class
    {

        public Serializable()
        {
        }

        public void Save(string name)
        {
            var dataProvider = new CommonFileSystemDataProvider();
            var serializer = new NewtonsoftJsonSerializer();

            // The using block closes the file stream even if serialization throws.
            using (Stream stream = dataProvider.CreateFile(Hive.HiveFoundation.Instance.InternalStoragePath + "/" + name + ".sav"))
            {
                serializer.Serialize(stream, this);
            }
        }

        public static T Load(string name)
        {
            var dataProvider = new CommonFileSystemDataProvider();
            string path = Hive.HiveFoundation.Instance.InternalStoragePath + "/" + name + ".sav";

            if (!dataProvider.FileExists(path))
                return null;
            T data = null;
            try
            {
                using (Stream stream = dataProvider.OpenFile(path))
                {
                    var serializer = new NewtonsoftJsonSerializer();
                    data = serializer.Deserialize(stream, typeof(T)) as T;
                }
            }
            catch(Exception e)
            {
                Debug.LogException(e);
            }
            return data;
        }

        public static bool IsExists(string name)
        {
            var dataProvider = new CommonFileSystemDataProvider();
            string path = Hive.HiveFoundation.Instance.InternalStoragePath + "/" + name + ".sav";

            return dataProvider.FileExists(path);
        }
    }
}

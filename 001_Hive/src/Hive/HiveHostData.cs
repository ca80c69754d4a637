/*
 * Persists a list of typed data segments in one storage file and hands segments out by type,
 * creating and registering a default segment on first request. Each item is written with a $type
 * name and rebuilt as that type by a custom reader. A per-type static singleton and a lazy wrapper
 * both reach segments through GetOrCreateDataSegment on HiveHostData.Instance.
 */
using System;
using System.Collections.Generic;

using Hive.IO.StorageFiles;
using Hive.IO.Storages;
using Hive.IO.Storages.PlatformFileSystem;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace Hive
{
    /// <summary>
    /// ResetToDefault must restore the initial state. It runs once when GetOrCreateDataSegment
    /// creates the segment and again whenever the host data is reset.
    /// </summary>
    public abstract class HiveHostDataSegment : IStorageFileData
    {
        public abstract void ResetToDefault();
    }
    
    internal sealed class HiveHostData : StorageFileSingleton<HiveHostData>
    {
        private class DataSegmentsCollectionJsonConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(List<HiveHostDataSegment>).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                List<HiveHostDataSegment> result = null;

                JArray itemsJArray = JArray.Load(reader);

                if (itemsJArray != null)
                {
                    result = new List<HiveHostDataSegment>();

                    foreach (var itemJToken in itemsJArray)
                    {
                        // Non-object entries are skipped, and so are entries whose $type does not
                        // resolve to a loaded type, so unknown segments drop out without failing
                        // the whole list.
                        if(itemJToken.Type != JTokenType.Object)
                            continue;

                        string itemTypeName = (string)itemJToken["$type"];

                        Type itemType = Type.GetType(itemTypeName);

                        if (itemType != null)
                        {
                            result.Add((HiveHostDataSegment)itemJToken.ToObject(itemType, serializer));
                        }
                    }
                }

                return result;
            }

            /// <summary>
            /// Returning false makes Json.NET write the list by its default logic. With
            /// ItemTypeNameHandling.Objects, that adds the $type property ReadJson relies on.
            /// </summary>
            public override bool CanWrite
            {
                get
                {
                    return false;
                }
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }

        [JsonProperty("$dataSegments", NullValueHandling = NullValueHandling.Ignore, ItemTypeNameHandling = TypeNameHandling.Objects)]
        [JsonConverter(typeof(DataSegmentsCollectionJsonConverter))]
        private List<HiveHostDataSegment> _dataSegments;

        internal void RegisterDataSegment(HiveHostDataSegment dataSegment)
        {
            if(_dataSegments == null)
            {
                _dataSegments = new List<HiveHostDataSegment>();
            }

            _dataSegments.Add(dataSegment);
        }

        /// <summary>
        /// Returns the first segment that is a TSegment, subclasses included, or null.
        /// </summary>
        internal TSegment FindDataSegment<TSegment>() where TSegment : HiveHostDataSegment
        {
            return _dataSegments != null ? (TSegment)_dataSegments.Find(item => item is TSegment) : null;
        }

        /// <summary>
        /// A new segment is reset to its defaults before it is registered. Later calls find that
        /// first instance, so there is one segment per type.
        /// </summary>
        internal TSegment GetOrCreateDataSegment<TSegment>() where TSegment : HiveHostDataSegment, new()
        {
            TSegment result = FindDataSegment<TSegment>();

            if (result == null)
            {
                result = new TSegment();
                result.ResetToDefault();

                RegisterDataSegment(result);
            }

            return result;
        }

        internal HiveHostDataSegment[] GetDataSegments()
        {
            return _dataSegments?.ToArray();
        }

        protected override IStorageFileDefinition GetFileDefinition()
        {
            return new PlatformFileSystemStorageFileDefinition(
                "hive_data", typeof(HiveHostData),
                FileSystemStorageScope.Native,
                BackupMode.KeepPreviousCopy
                );
        }

        /// <summary>
        /// Segments are reset in place rather than removed, so references cached by singletons and
        /// wrappers stay current.
        /// </summary>
        public override void ResetToDefault()
        {
            if(_dataSegments != null)
            {
                foreach (var dataSegment in _dataSegments)
                {
                    dataSegment.ResetToDefault();
                }
            }
        }
    }

    internal abstract class HiveHostDataSegmentSingleton<T> : HiveHostDataSegment where T : HiveHostDataSegmentSingleton<T>, new()
    {
        /// <summary>
        /// Cached after the first lookup, so later reads do not consult HiveHostData again even if
        /// its list changes.
        /// </summary>
        private static T _instance;

        public static T Instance
        {
            get
            {
                T result = _instance;

                if (result == null)
                {
                    _instance = result = HiveHostData.Instance.GetOrCreateDataSegment<T>();
                }

                return result;
            }
        }
    }

    /// <summary>
    /// Each wrapper lazily caches the shared segment of type T, and derived classes define their
    /// own ResetToDefault.
    /// </summary>
    internal abstract class HiveHostDataSegmentWrapper<T> where T : HiveHostDataSegment, new()
    {
        private T _dataSegment;

        public T Data
        {
            get
            {
                T result = _dataSegment;

                if (result == null)
                {
                    _dataSegment = result = HiveHostData.Instance.GetOrCreateDataSegment<T>();
                }

                return result;
            }
        }

        public abstract void ResetToDefault();
    }
}

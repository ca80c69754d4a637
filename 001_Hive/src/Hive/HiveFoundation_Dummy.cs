/*
 * Does no platform work. StartImpl is empty, so RunStage1 marks it native-started, and LogLevel
 * reads None and ignores writes.
 */
namespace Hive
{
    internal class HiveFoundation_Dummy : HiveFoundation
    {
        // --------------- Impl ---------------
        #region Impl

        protected override void StartImpl()
        {
 
        }


        #endregion Impl

        // --------------- Log ---------------
        #region Log

        public override LogLevel LogLevel
        {
            get
            {
                return LogLevel.None;
            }

            set
            {
              
            }
        }

        #endregion Log
    }
}

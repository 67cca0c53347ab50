/*
 * Abstract base adding Firebird server, database path and backup folder settings to TaskProgress.
 */
namespace ControlLibrary2015.Firebird
{
    public abstract class FirebirdBase : TaskProgress
 {
        public FirebirdServer FbServer { get; set; }
        public string DatabasePath { get; set; }
        public string BackupFolder { get; set; }
    }
}

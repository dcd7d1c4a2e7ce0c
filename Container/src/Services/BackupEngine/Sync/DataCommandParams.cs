/*
 * Plain mutable holder of the three values that describe a sync command, set in the constructor
 * and read through IDataCommandParams.
 */
namespace Container.Services.BackupEngine.Sync
{
    public class DataCommandParams : IDataCommandParams
    {
        public Sourceable Sourceable { get; set; }
        public Command Command { get; set; }
        public DataType DataType { get; set; }

        public DataCommandParams(Sourceable s, Command c, DataType dt)
        {
            this.Sourceable = s;
            this.Command = c;
            this.DataType = dt;
        }
    }
}

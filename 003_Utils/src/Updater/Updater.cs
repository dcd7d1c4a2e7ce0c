// SHELL: to be replaced
using System.Threading.Tasks;
namespace Utils.Updater
{
    public class Updater
    {
        public static Updater Instance { get; } = new Updater();
        public Task Update(string appGuid, string deployUrl, string versionName) { return Task.CompletedTask; }
    }
}

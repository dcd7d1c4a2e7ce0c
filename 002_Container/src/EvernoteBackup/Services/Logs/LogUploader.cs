// SHELL: to be replaced
using System.Threading.Tasks;
namespace Container.EvernoteBackup.Services.Logs
{
    public static class LogUploader
    {
        public static Task Upload(string installId) { return Task.CompletedTask; }
    }
}

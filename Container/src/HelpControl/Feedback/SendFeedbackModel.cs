/*
 * Holds what the feedback form shows: the app name, the header icon and the online feedback link
 * from static data. SendFeedback passes the app name, the text and the configuration's install id
 * to a new MessageSender. It returns the number that MessageSender gives back, which the presenter
 * shows to the user.
 */
using Container.Services.Config;
using Container.StaticData;
using System.Drawing;
using System.Threading.Tasks;

namespace Container.HelpControl.Feedback
{
    /// <summary>
    /// Data and sending for the feedback form.
    /// </summary>
    public class SendFeedbackModel
    {
        private string appName = null;
        private Icon headerIcon = null;
        private IStaticData staticData = null;
        private IConfigProps configProps = null;

        public SendFeedbackModel(string appName, Icon headerIcon, IStaticData staticData, IConfigProps configProps)
        {
            this.appName = appName;
            this.headerIcon = headerIcon;
            this.staticData = staticData;
            this.configProps = configProps;
        }

        public string GetAppName()
        {
            return appName;
        }

        public Icon GetHeaderIcon()
        {
            return headerIcon;
        }

        public string GetOnlineSendLink()
        {
            return staticData.ProvideFeedbackUrl;
        }

        public async Task<int> SendFeedback(string feedback)
        {
            return await new MessageSender().SendFeedback(appName, feedback, configProps.InstallId);
        }
    }
}

/*
 * Gives the support-ticket dialog its header icon and online contact URL. It sends tickets through
 * a new MessageSender on each call, adding the balloon title text and the install id from config
 * to the user's fields.
 */
using Container.StaticData;
using System.Drawing;
using System.Threading.Tasks;
using Container.Services.Config;

namespace Container.HelpControl.SupportTicket
{
    public class CreateSupportTicketModel
    {

        private Icon headerIcon = null;
        private IStaticData staticData = null;
        IConfigProps configProps = null;

        public CreateSupportTicketModel(Icon headerIcon,
        IStaticData staticData, IConfigProps configProps)
        {
            this.headerIcon = headerIcon;
            this.staticData = staticData;
            this.configProps = configProps;
        }

        public string GetOnlineSendLink()
        {
            return staticData.ContactSupportUrl;
        }

        public async Task<int> CreateSupportTicket(string subject,
        string details, string name, string email)
        {
            // The email is passed before the name here, the reverse of this method's own parameter
            // order; the integer result is returned unchanged.
            return await new MessageSender().CreateSupportTicket(subject, details,
            email, name, staticData.Texts.BalloonTitle, configProps.InstallId);
        }

        public Icon GetHeaderIcon()
        {
            return headerIcon;
        }
    }
}

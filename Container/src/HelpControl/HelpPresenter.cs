/*
 * Connects the help tab's view to HelpModel, the tray NotifyIcon and the main form. The
 * constructor subscribes to the model's LicenseChecked event and to every action event of the
 * view, then fills the view once through RefreshView. Licence data from both paths passes through
 * ProcessLicenseInfo, which sets the licence line's colour and text and the licence button
 * caption. When the licence has expired, it also shows a tray balloon whose click opens the
 * licence-entry dialog. Other view actions either open a web link or build a model, view and
 * presenter trio for a dialog.
 */
using Container.HelpControl.Feedback;
using Container.HelpControl.InputLicense;
using Container.HelpControl.SupportTicket;
using Container.Services.Config;
using Container.StaticData;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Utils;

namespace Container.HelpControl
{
    public class HelpPresenter
    {
        private HelpModel model;
        private IHelpView view;
        private NotifyIcon notifyIcon;
        private MainForm mainForm;
        private IConfigProps configProps;

        private IStaticData staticData = null;
        private LicenseController licenseController = null;

        public HelpPresenter(HelpModel model,
        IHelpView view, MainForm main, NotifyIcon notifyIcon, LicenseController licenseController,
        IStaticData staticData, IConfigProps configProps)
        {
            this.model = model;
            this.view = view;
            this.notifyIcon = notifyIcon;
            this.mainForm = main;
            this.staticData = staticData;

            this.model.LicenseChecked += model_LicenseChecked;

            this.view.CreateSupportTicket += view_CreateSupportTicket;
            this.view.ProvideFeedback += view_ProvideFeedback;
            this.view.InputLicense += view_InputLicense;
            this.view.CheckVersion += View_CheckVersion;
            this.view.OpenOnlineKB += view_OpenOnlineKB;
            this.view.OpenWebsiteLink += view_OpenWebsiteLink;
            this.licenseController = licenseController;
            this.configProps = configProps;
            // Runs after all subscriptions are made. At this point the model may still hold its
            // initial licence, whose expiry is DateTime.MaxValue, so the licence shows as valid
            // until the license controller reports.
            RefreshView();
        }

        private async Task View_CheckVersion()
        {
            // The form is created before the check is awaited, and it is shown modally only after
            // the message and mode are set; the using block disposes it once ShowDialog returns.
            using (UpdateCheckedForm f = new UpdateCheckedForm(model.GetNewVersionDownloadLink(), mainForm.Icon, model.GetLogo()))
            {
                string message = string.Empty;
                if (await model.IsNewVersionAvailable())
                {
                    // GetNewVersionName reads the result that the awaited IsNewVersionAvailable
                    // call has just stored.
                    message =
                        $"The new version {model.GetNewVersionName()} of {model.GetAppName()} is available. Your version is {model.GetVersion()}.{Environment.NewLine}Do you want to download new version now?";
                    f.SetWindowMode(UpdateCheckViewWindowMode.NewVersionAvailable);
                }
                else
                {
                    message =
                        $"You already have the latest version of {model.GetAppName()} installed.";
                    f.SetWindowMode(UpdateCheckViewWindowMode.NoNewVersion);
                }

                f.SetMessage(message);
                f.ShowDialog();
            }
        }

        private void view_OpenWebsiteLink()
        {
            WebLinksOpener.OpenLink(model.GetWebsiteLink());
        }

        private void view_OpenOnlineKB()
        {
            WebLinksOpener.OpenLink(model.GetOnlineKBLink());
        }

        private void view_InputLicense()
        {
            // Builds the same model, view and presenter trio as the balloon-click handler, but
            // does not bring the main form forward or switch tabs.
            var licenseModel = new InputLicenseModel(licenseController);
            IInputLicenseView licenseView = new InputLicenseView(staticData.BuyNowUrl);
            InputLicensePresenter inputLicensePresenter =
                new InputLicensePresenter(licenseModel, licenseView);

            licenseView.ShowView();
        }

        private void view_ProvideFeedback()
        {
            // The feedback model gets the application name, the main form's icon, the static data
            // and the config object.
            var providedFeedbackModel = new SendFeedbackModel(model.GetAppName(),
            mainForm.Icon, staticData, configProps);
            ISendFeedbackView provideFeedbackView = new SendFeedbackView();

            SendFeedbackPresenter sendFeedbackPresenter =
                new SendFeedbackPresenter(providedFeedbackModel, provideFeedbackView);
            provideFeedbackView.ShowView();
        }

        private void view_CreateSupportTicket()
        {
            var createSupportTicketModel = new CreateSupportTicketModel(mainForm.Icon,
            staticData, configProps);
            ICreateSupportTicketView createSupportTicketView = new CreateSupportTicketView();
            CreateSupportTicketPresenter createSupportTicketPresenter =
                new CreateSupportTicketPresenter(createSupportTicketModel,
                createSupportTicketView);

            createSupportTicketView.ShowView();
        }

        private void model_LicenseChecked(object sender, EventArgs e)
        {
            // Reads the licence back from the model rather than from the event args, since
            // LicenseChecked carries EventArgs.Empty.
            ProcessLicenseInfo(model.GetLicenseInfo());
        }

        private void RefreshView()
        {
            view.SetCopyrightText(model.GetCopyrightText());
            ProcessLicenseInfo(model.GetLicenseInfo());
            view.SetLogo(model.GetLogo());
            view.SetVersionText("Version: " + model.GetVersion());
            view.SetWebsiteLink(model.GetWebsiteLink());
            view.SetOnlineKBText("Online Knowledge Base");
        }

        /// <summary>
        /// Returns the enum name unchanged, except for SharewareOnSale, which is shown as
        /// "Giveaway"; for example, Trial gives "Trial".
        /// </summary>
        private string GetFriendlyLicenseTypeName(LicenseController.LicenseType licenseType)
        {
            string result = licenseType.ToString();

            if (licenseType == LicenseController.LicenseType.SharewareOnSale)
            {
                result = "Giveaway";
            }

            return result;
        }

        private void ProcessLicenseInfo(LicenseInfo licenseInfo)
        {
            // Validity depends only on the expiry compared with the local clock, so a licence that
            // expires exactly now counts as expired; the licence type plays no part.
            bool isValid = licenseInfo.ExpireDateTime > DateTime.Now;
            view.SetLicenseValidity(isValid);
            string text = string.Empty;
            if (isValid)
            {
                // The valid text uses only the date part of the expiry. It is formatted as the day
                // without a leading zero, the current culture's abbreviated month name and a
                // four-digit year.
                text = $"{GetFriendlyLicenseTypeName(licenseInfo.LicenseType)} license; " +
                $"expires on {licenseInfo.ExpireDateTime.Date:d MMM yyyy}";
                view.SetInputLicenseKeyButtonText(
                "Prolong License");
            }
            else
            {
                // The expired text ends with the model's action message followed by a full stop.
                text = $"{GetFriendlyLicenseTypeName(licenseInfo.LicenseType)} license " +
                $"expired on {licenseInfo.ExpireDateTime:d MMM yyyy}. " +
                $"{model.GetLicenseExpiredActionMessage()}.";
                view.SetInputLicenseKeyButtonText("Apply Full License");
                // These handlers are attached only on the expired path;
                // notifyIcon_LicenseExpiredBalloonTipClosed detaches both of them.
                notifyIcon.BalloonTipClosed += notifyIcon_LicenseExpiredBalloonTipClosed;
                notifyIcon.BalloonTipClicked += notifyIcon_LicenseExpiredBalloonTipClicked;

                // 30000 is the requested timeout in milliseconds, that is, 30 seconds.
                notifyIcon.ShowBalloonTip(30000, model.GetBalloonTitle(),
                $"License expired. " +
                $"{model.GetLicenseExpiredActionMessage()}. Click here to fix.",
                ToolTipIcon.Error);
            }
            view.SetLicenseText(text);
        }

        private void notifyIcon_LicenseExpiredBalloonTipClicked(object sender, EventArgs e)
        {
            // Shows the main form and selects its about tab before opening the licence-entry
            // dialog.
            mainForm.Show();
            mainForm.mainTabControl.SelectedTab = mainForm.aboutTab;
            var licenseModel = new InputLicenseModel(licenseController);
            // The using block disposes the licence view when ShowView returns.
            using (IInputLicenseView licenseView = new InputLicenseView(staticData.BuyNowUrl))
            {
                InputLicensePresenter inputLicensePresenter =
                new InputLicensePresenter(licenseModel, licenseView);
                licenseView.ShowView();
            }
        }

        private void notifyIcon_LicenseExpiredBalloonTipClosed(
            object sender, EventArgs e)
        {
            // Removes one instance of each handler attached in ProcessLicenseInfo.
            notifyIcon.BalloonTipClosed -= notifyIcon_LicenseExpiredBalloonTipClosed;
            notifyIcon.BalloonTipClicked -= notifyIcon_LicenseExpiredBalloonTipClicked;
        }
    }
}

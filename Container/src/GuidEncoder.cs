/*
 * Packs install id, license type, backup directory size, app code and version into a 36-character
 * GUID-shaped string, and parses such a string back into those fields. Generate writes fixed-width
 * fields at fixed offsets, and the constructor reads them back at the same offsets, so both sides
 * must change together. Only layout version 0 is produced and decoded.
 */
using System;

namespace Container
{
    public class GuidEncoder
    {
        #region Private Fields

        private string installId = string.Empty;

        private LicenseController.LicenseType licenseType = LicenseController.LicenseType.Trial;

        private int backupDirectoryMBs = 0;

        private int appcode = -1;

        private string version = "-1.-1.-1";

        private GuidEncoderVersion guidEncoderVer = GuidEncoderVersion.Zero;

        #endregion

        #region Constructor

        /// <summary>
        /// Layout by offset: 0 = encoder version, 1-3 = install id, 4 = license digit, 5-15 = size,
        /// 16-17 = app code, 18 = dash, 19-27 = version, 28-35 = random GUID tail (ignored). Any
        /// other length throws InvalidOperationException, and non-digit fields make int.Parse throw
        /// FormatException.
        /// </summary>
        public GuidEncoder(string code)
        {
            if(code.Length == 36)
            {
                int encoderVersionCode = int.Parse(code.Substring(0, 1));
                if(encoderVersionCode == 0)
                {
                    this.guidEncoderVer = GuidEncoderVersion.Zero;
                }
                else if(encoderVersionCode == 1)
                {
                    this.guidEncoderVer = GuidEncoderVersion.One;
                }
                else
                {
                    throw new NotSupportedException();
                }

                // Code version 1 is accepted by the check above but reaches the
                // NotSupportedException below, so only version 0 yields an instance.
                if(this.guidEncoderVer == GuidEncoderVersion.Zero)
                {
                    this.installId = code.Substring(1, 3);

                    char licenseTypeCode = code[4];

                    switch (licenseTypeCode)
                    {
                        case '0':
                            this.licenseType = LicenseController.LicenseType.Trial;
                            break;
                        case '1':
                            this.licenseType = LicenseController.LicenseType.Personal;
                            break;
                        case '2':
                            this.licenseType = LicenseController.LicenseType.EDU;
                            break;
                        case '3':
                            this.licenseType = LicenseController.LicenseType.SharewareOnSale;
                            break;
                        default:
                            throw new InvalidOperationException(string.Format("GuidEncoder: invalid license code: {0}", licenseTypeCode));
                    }

                    // The 11 characters have the form ddd-dddd-dd. With dashes removed, for
                    // example, "000-0012-34" becomes "000001234", which parses to 1234.
                    string backupDirectoryMBsStr = code.Substring(5, 11).Replace("-", string.Empty);
                    this.backupDirectoryMBs = int.Parse(backupDirectoryMBsStr);

                    string appCodeStr = code.Substring(16, 2);
                    this.appcode = int.Parse(appCodeStr);

                    // The nine characters have the form MMmm-bbbb. For example, "0205-0017"
                    // becomes "02050017", which splits into 2, 5 and 17 and gives "2.5.17". The
                    // leading zeros are dropped by int.Parse.
                    string versionStr = code.Substring(19, 9).Replace("-", string.Empty);
                    int majorVersion = int.Parse(versionStr.Substring(0, 2));
                    int minorVersion = int.Parse(versionStr.Substring(2, 2));
                    int buildVersion = int.Parse(versionStr.Substring(4, 4));
                    this.version = string.Format("{0}.{1}.{2}", majorVersion, minorVersion, buildVersion);
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
            else
            {
                throw new InvalidOperationException(string.Format("GuidEncoder: code is invalid: {0}", code));
            }
        }

        #endregion

        #region Public Properties

        public GuidEncoderVersion GuidEncoderVer { get { return this.guidEncoderVer; } }

        public int AppCode { get { return this.appcode; } }

        public string Version { get { return this.version; } }

        public string InstallID { get { return this.installId; } }

        public LicenseController.LicenseType LicenseType { get { return this.licenseType; } }

        public int BackupDirectoryMBs { get { return this.backupDirectoryMBs; } }

        #endregion

        #region Public Static Methods

        /// <summary>
        /// installId must be exactly 3 characters, and version needs at least three numeric
        /// dot-separated parts, or the offsets read by the constructor no longer line up. Only
        /// GuidEncoderVersion.Zero can be generated.
        /// </summary>
        public static string Generate(GuidEncoderVersion guidEncoderVersion, string installId, LicenseController.LicenseType licenseType, int directorySizeMegabytes, int appType, string version)
        {
            Guid g = Guid.NewGuid();
            string g1 = g.ToString();

            string code = string.Empty;

            switch (guidEncoderVersion)
            {
                case GuidEncoderVersion.Zero:
                    code += "0";
                    break;
                default:
                    throw new NotSupportedException();
            }

            code += installId;

            switch (licenseType)
            {
                case LicenseController.LicenseType.Trial:
                    code += "0";
                    break;
                case LicenseController.LicenseType.Personal:
                    code += "1";
                    break;
                case LicenseController.LicenseType.EDU:
                    code += "2";
                    break;
                case LicenseController.LicenseType.SharewareOnSale:
                    code += "3";
                    break;
                default:
                    throw new InvalidOperationException(string.Format("Unknown license type: {0}", licenseType));
            }

            // The custom format pads to nine digits and inserts dashes, so 1234 gives
            // "000-0012-34", which is 11 characters. The fixed layout holds values from 0 to
            // 999999999.
            code += string.Format("{0, 9:000-0000-00}", directorySizeMegabytes);

            code += string.Format("{0, 2:00}", appType);

            // Empty parts are dropped, so "2..5.17" still splits into three parts. Fewer than
            // three parts makes the indexing below throw.
            string[] versionParts = version.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            code += "-";
            // The version field is written as "-", then two-digit major and minor, then "-", then
            // four-digit build. For example, "2.5.17" gives "-0205-0017", filling offsets 18 to
            // 27.
            code += string.Format("{0, 2:00}", int.Parse(versionParts[0]));
            code += string.Format("{0, 2:00}", int.Parse(versionParts[1]));
            code += "-";
            code += string.Format("{0, 4:0000}", int.Parse(versionParts[2]));

            // A GUID string is 36 characters, so this appends its last 8 characters. That brings
            // the code to exactly 36 characters and keeps each generated code different.
            code += g1.Substring(28);

            return code;
        }
        #endregion

        public enum GuidEncoderVersion
        {
            Zero = 0,
            One = 1
        }
    }
}

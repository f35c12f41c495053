/*
 * Holds string constants in two classes: one mail code and one help-desk address.
 */
namespace WelsaLin.Domain.Common.Constants.Mail
{
    public class MailCodes
    {
        public const string Logout = "Logout";
    }

    public class GardariaMails
    {
        public const string HelpDesk = "report-errors@helpdesk.example";
    }
 }

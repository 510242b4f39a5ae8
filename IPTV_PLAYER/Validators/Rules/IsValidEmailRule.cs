/*
 * Validation rule that passes only when the value's string form parses as a mail address equal to
 * that whole string.
 */
using IPTV_PLAYER.Validators.Rules;
using System.Net.Mail;
using Xamarin.Forms.Internals;

namespace IPTV_PLAYER.Validators.Rules
{
    [Preserve(AllMembers = true)]
    public class IsValidEmailRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            try
            {
                var mail = new MailAddress($"{value}");

                return mail.Address == $"{value}";
            }
            catch
            {
                // Any parse exception, empty text included, counts as invalid.
                return false;
            }
        }
    }
}

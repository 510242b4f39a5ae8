/*
 * Validation rule that fails on null and on any value whose string form is empty or only
 * whitespace.
 */
using IPTV_PLAYER.Validators.Rules;
using Xamarin.Forms.Internals;

namespace IPTV_PLAYER.Validators.Rules
{
    [Preserve(AllMembers = true)]
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (value == null) return false;

            return !string.IsNullOrWhiteSpace($"{value}");
        }
    }
}

/*
 * A rule that tests a value of type T, paired with the message meant for a failed check.
 */
namespace IPTV_PLAYER.Validators
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
}

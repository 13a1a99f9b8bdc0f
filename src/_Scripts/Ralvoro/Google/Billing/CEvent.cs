/*
 * Declares an empty class with no members or behaviour.
 */
namespace Ralvoro.Google.Billing
{
    public class CEvent
    {
    }
}

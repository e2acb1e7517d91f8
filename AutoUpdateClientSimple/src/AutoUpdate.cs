/*
 * Declares an empty public class with no members.
 */
namespace AutoUpdateClient.Simple
{
    public class AutoUpdate
    {               
    }
}

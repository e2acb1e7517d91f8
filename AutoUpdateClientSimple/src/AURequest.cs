/*
 * Carries a version value, publicly readable but set only inside this assembly.
 */
namespace AutoUpdateClient.Simple
{
    public class AURequest
    {
        public object version { get; internal set; }
    }
}

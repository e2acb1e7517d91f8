/*
 * Numbers the five start tabs from one, and declares the assignment event delegate.
 */
namespace SeldaNor
{
    public enum StartTab
    {
        Dily = 1,
        Varianty = 2,
        Podskupiny = 3,
        Skupiny = 4,
        Sestavy = 5
    };

    public delegate void AssignEventHandler(object sender, AssignEventArgs e);
}

/*
 * Distinguishes mobile from desktop, with numeric values fixed at 0 and 1.
 */
namespace Politics
{
    internal enum _Mode
    {
        Mobile = 0,
        Desktop = 1
    }
}

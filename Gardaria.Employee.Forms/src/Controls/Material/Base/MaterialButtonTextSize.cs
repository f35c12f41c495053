/*
 * Three text sizes named S, M and L, growing by 3: 15, 18, 21.
 */
namespace Gardaria.Employee.Forms.Controls.Material.Base
{
    public static class MaterialButtonTextSize
    {
        public const int S = 15;
        public const int M = 18;
        public const int L = 21;
    }
}

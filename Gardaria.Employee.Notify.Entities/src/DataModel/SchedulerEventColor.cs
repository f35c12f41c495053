/*
 * Turns a color index into a "#"-prefixed six-hex-digit string taken from a fixed table. SetColor
 * computes four neighboring entries for the index but keeps only the first in HexColor.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Entities.DataModel
{
    public class SchedulerEventColor
    {
        public string HexColor { get; set; }

        public void SetColor(int color)
        {
            string[] colors = {
            ToHexColor(color, 0),
            ToHexColor(color, 1),
            ToHexColor(color, 2),
            ToHexColor(color, 3)
        };

            HexColor = colors[0];
        }

        string ToHexColor(int c, int i)
        {
            Color color = Color.FromHex("Color");

            // Each index c covers 30 characters, i.e. five six-digit entries, and i picks one of
            // them. For c = 2 and i = 1, start is 66, and length always works out to 6.
            int start = c * 30 + i * 6;
            int length = c * 30 + (i + 1) * 6 - start;

            string hexColorList = string.Concat(
                "666666888888aaaaaabbbbbbdddddda32929cc3333d96666e69999f0c2c2b1365fdd4477e67399eea2bbf5c7d67a367a994499b373b3cca2cce1c7e15229a36633cc8c66d9b399e6d1c2f029527a336699668cb399b3ccc2d1e12952a33366cc668cd999b3e6c2d1f01b887a22aa9959bfb391d5ccbde6e128754e32926265ad8999c9b1c2dfd00d78131096184cb05288cb8cb8e0ba52880066aa008cbf40b3d580d1e6b388880eaaaa11bfbf4dd5d588e6e6b8ab8b00d6ae00e0c240ebd780f3e7b3be6d00ee8800f2a640f7c480fadcb3b1440edd5511e6804deeaa88f5ccb8865a5aa87070be9494d4b8b8e5d4d47057708c6d8ca992a9c6b6c6ddd3dd4e5d6c6274878997a5b1bac3d0d6db815bd47083a894a2beb8c1d4d4dae54a716c5c8d8785aaa5aec6c3cedddb6e6e41898951a7a77dc4c4a8dcdccb8d6f47b08b59c4a883d8c5ace7dcce");

            // Substring throws when start + 6 runs past the table, so c must stay within the
            // table's range.
            return "#" + hexColorList.Substring(start, length);
        }
    }
}

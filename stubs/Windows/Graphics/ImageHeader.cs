// Stand-in of the Windows Runtime (not on these machines): the pixel size an image file's header gives.
using System;

namespace Windows.Graphics.Imaging
{
    internal static class ImageHeader
    {
        /// <summary>The pixel size an image header gives; 0 x 0 for data that is not a known image.</summary>
        internal static void ReadSize(byte[] d, out int width, out int height)
        {
            width = height = 0;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                width = BigEndian(d, 16, 4);
                height = BigEndian(d, 20, 4);
            }
            else if (d.Length >= 10 && d[0] == 'G' && d[1] == 'I' && d[2] == 'F')
            {
                width = d[6] | d[7] << 8;
                height = d[8] | d[9] << 8;
            }
            else if (d.Length >= 26 && d[0] == 'B' && d[1] == 'M')
            {
                width = BitConverter.ToInt32(d, 18);
                height = Math.Abs(BitConverter.ToInt32(d, 22));
            }
            else if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                for (int i = 2; i + 9 < d.Length && d[i] == 0xFF;)
                {
                    var marker = d[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = BigEndian(d, i + 5, 2);
                        width = BigEndian(d, i + 7, 2);
                        break;
                    }
                    i += 2 + BigEndian(d, i + 2, 2);
                }
            }
        }

        private static int BigEndian(byte[] d, int offset, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = value << 8 | d[offset + i];
            }
            return value;
        }
    }
}

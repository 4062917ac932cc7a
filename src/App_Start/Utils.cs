/*
 * Static helpers that compute a lowercase hex SHA-256 digest of a string's UTF-8 bytes, and the
 * distance in meters between two latitude/longitude points.
 */
using System.Device.Location;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace DrameNo.App_Start
{
    public static class Utils
    {
        public static string EncodeSHA256(string input)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                StringBuilder builder = new StringBuilder();
                // Each of the 32 digest bytes becomes two lowercase hex digits, so the result is
                // always 64 characters long.
                foreach (byte b in sha256.ComputeHash(Encoding.UTF8.GetBytes(input)))
                    builder.Append(b.ToString("x2"));
                return builder.ToString();
            }
        }

        public static double CalculateDistance(double lat1, double long1, double lat2, double long2)
        {
            GeoCoordinate pos1 = new GeoCoordinate(lat1, long1);
            GeoCoordinate pos2 = new GeoCoordinate(lat2, long2);

            // GeoCoordinate rejects a latitude outside -90..90 or a longitude outside -180..180 by
            // throwing, and GetDistanceTo gives the result in meters.
            return pos1.GetDistanceTo(pos2);
        }
    }
}

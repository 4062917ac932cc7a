// Stand-in for System.Device.Location.GeoCoordinate (System.Device.dll), which Mono does not have.
// Only the members DrameNo calls; the distance is handed on to Xamarin.Essentials' Location.CalculateDistance.
using Xamarin.Essentials;

namespace System.Device.Location
{
    public class GeoCoordinate
    {
        private readonly double latitude;
        private readonly double longitude;

        public GeoCoordinate(double latitude, double longitude)
        {
            this.latitude = latitude;
            this.longitude = longitude;
        }

        public double GetDistanceTo(GeoCoordinate other)
        {
            return Xamarin.Essentials.Location.CalculateDistance(latitude, longitude, other.latitude, other.longitude, DistanceUnits.Kilometers) * 1000;
        }
    }
}

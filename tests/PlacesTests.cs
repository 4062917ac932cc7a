/*
 * Integration tests for the place API: creation records the caller's ID, updates are stored, the
 * nearby search stays within 500 m, and deletion removes a place everywhere it is listed.
 */
using static DrameNo.Tests.Site;

namespace DrameNo.Tests
{
    public class PlacesTests
    {
        [Fact]
        public void CreateStoresCallerAndDetailShowsIt()
        {
            var id = CreatePlace("Chợ", 10.1, 106.1, "test2:test456");
            var place = Get($"api/diadiem/detail/{id}");
            Assert.Equal("Chợ", (string)place["Name"]);
            // test2 created the place, so NguoiCapNhat is 2. New places start with TrangThai 1,
            // and an unknown id returns JSON null.
            Assert.Equal(2, (int)place["NguoiCapNhat"]);
            Assert.Equal(1, (int)place["TrangThai"]);
            Assert.Null(Get("api/diadiem/detail/99999"));
        }

        [Fact]
        public void UpdateIsStored()
        {
            var id = CreatePlace("Cũ", 10.2, 106.2);
            var place = Get($"api/diadiem/detail/{id}");
            place["Name"] = "Mới";
            Assert.Equal(1, (int)Post("api/diadiem/update", place));
            Assert.Equal("Mới", (string)Get($"api/diadiem/detail/{id}")["Name"]);
        }

        [Fact]
        public void NearbyFindsOnlyPlacesCloserThan500Meters()
        {
            // At about 111.2 km per degree of latitude, offsets of 0.0040° and 0.0050° from 10.3
            // give about 445 m and 556 m, on either side of the 500 m limit.
            var inside = CreatePlace("Trong", 10.3040, 106.3);   // about 445 m away
            var outside = CreatePlace("Ngoài", 10.3050, 106.3);  // about 556 m away
            var ids = Get("api/diadiem/laydanhsachdiadiemganday?latitude=10.3&longitude=106.3").AsArray().Select(p => (int)p["ID"]);
            Assert.Equal(new[] { inside }, ids);
            // The outer place is left out only by the nearby search; getall still lists it.
            Assert.Contains(outside, Get("api/diadiem/getall").AsArray().Select(p => (int)p["ID"]));
        }

        [Fact]
        public void DeletedPlaceIsGoneAndUnknownIdGivesMinusOne()
        {
            var id = CreatePlace("Xoá", 10.4, 106.4);
            // Delete answers 0 on success and -1 for an unknown id. The deleted place must then be
            // missing from detail, getall and the nearby search.
            Assert.Equal(0, (int)Post($"api/diadiem/delete?diaDiemId={id}"));
            Assert.Null(Get($"api/diadiem/detail/{id}"));
            Assert.DoesNotContain(id, Get("api/diadiem/getall").AsArray().Select(p => (int)p["ID"]));
            Assert.Empty(Get("api/diadiem/laydanhsachdiadiemganday?latitude=10.4&longitude=106.4").AsArray());
            Assert.Equal(-1, (int)Post("api/diadiem/delete?diaDiemId=99999"));
        }
    }
}

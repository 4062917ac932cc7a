/*
 * Integration tests for the check-in API, run against the live site through the Site helpers. Each
 * test creates its own places, so results from other tests don't collide, except where a whole
 * list is read. Requests run as user test (ID 1) unless test2's credentials are passed. The tests
 * cover the latest check-in shown on a place, list filtering and order, editing, a row surviving a
 * migration, file uploads and error logging.
 */
using System.Net;
using static DrameNo.Tests.Site;

namespace DrameNo.Tests
{
    public class CheckinTests
    {
        [Fact]
        public void CheckinSetsTheLatestCheckinOfThePlace()
        {
            var id = CreatePlace("Quán", 11.1, 107.1);
            // Checkin answers 1. Because test2 posts, the place's latest user is "test2", and its
            // latest status takes the tongHop value "tot", not the detail.
            Assert.Equal(1, (int)Post($"api/checkin/checkin?diaDiemID={id}&detail=vui&tongHop=tot", null, "test2:test456"));
            var place = Get($"api/diadiem/detail/{id}");
            Assert.Equal("test2", (string)place["NguoiCheckinGanNhat"]);
            Assert.Equal("tot", (string)place["TrangThaiCheckinGanNhat"]);
            Assert.NotNull(place["NgayCheckinGanNhat"]);
        }

        [Fact]
        public void ListIsFilteredByPlaceNewestFirstWithNames()
        {
            var place = CreatePlace("Trường", 11.2, 107.2);
            var other = CreatePlace("Nhà", 11.3, 107.3);
            // Three check-ins are made: "cu" by test here, "khac" by test at the other place, then
            // "moi" by test2 here. The filtered list must give ["moi", "cu"], newest first, with
            // the users' names.
            Post($"api/checkin/checkin?diaDiemID={place}&detail=cu&tongHop=a");
            Post($"api/checkin/checkin?diaDiemID={other}&detail=khac&tongHop=a");
            Post($"api/checkin/checkin?diaDiemID={place}&detail=moi&tongHop=b", null, "test2:test456");
            var list = Get($"api/checkin/getlistcheckin?diaDiemId={place}").AsArray();
            Assert.Equal(new[] { "moi", "cu" }, list.Select(c => (string)c["Detail"]));
            Assert.Equal(new[] { "test2", "test" }, list.Select(c => (string)c["NguoiThucHienName"]));
            Assert.All(list, c => Assert.Equal("Trường", (string)c["DiaDiemName"]));
            var all = Get("api/checkin/getlistcheckin").AsArray().Select(c => (string)c["Detail"]).ToList();
            // The unfiltered list may hold other tests' check-ins, so only the relative order moi,
            // khac, cu is checked.
            Assert.True(all.IndexOf("moi") < all.IndexOf("khac") && all.IndexOf("khac") < all.IndexOf("cu"));
        }

        [Fact]
        public void UpdateCheckinChangesDetail()
        {
            var place = CreatePlace("Sân", 11.4, 107.4);
            Post($"api/checkin/checkin?diaDiemID={place}&detail=truoc&tongHop=a");
            // Index 0 is the newest check-in at this place, here the only one.
            var id = (int)Get($"api/checkin/getlistcheckin?diaDiemId={place}")[0]["ID"];
            // updatecheckin answers 1 and replaces Detail with the noiDung value.
            Assert.Equal(1, (int)Post($"api/checkin/updatecheckin?checkinId={id}&noiDung=sau"));
            Assert.Equal("sau", (string)Get($"api/checkin/getlistcheckin?diaDiemId={place}")[0]["Detail"]);
        }

        [Fact]
        public void CheckinKeepsItsPlaceThroughMigrationV7()
        {
            // run.sh test made it on the v6 schema (tests/before-v7.sql), then let the site migrate.
            var checkin = Get("api/checkin/getlistcheckin").AsArray().Single(c => (string)c["Detail"] == "trước v7");
            Assert.Equal("Bến", (string)checkin["DiaDiemName"]);
        }

        [Fact]
        public void UploadedFilesAreServedAtTheirPaths()
        {
            // One file in field f1 gives one path, /uploads/ plus a 36-character GUID with the
            // original extension. The site then serves the same content at that path.
            var one = new MultipartFormDataContent { { new StringContent("ảnh 1"), "f1", "a.jpg" } };
            var path = (string)Read(Send(HttpMethod.Post, "api/fileupload", one));
            Assert.Matches("^/uploads/[0-9a-f-]{36}\\.jpg$", path);
            Assert.Equal("ảnh 1", Client.GetStringAsync(path).Result);
            // Two files give their paths in upload order, joined by ';'.
            var two = new MultipartFormDataContent { { new StringContent("1"), "f1", "a.jpg" }, { new StringContent("2"), "f2", "b.png" } };
            Assert.Matches("^/uploads/[^;]+\\.jpg;/uploads/[^;]+\\.png$", (string)Read(Send(HttpMethod.Post, "api/fileupload", two)));
            // A part without a file name is not stored, and the answer is an empty string.
            Assert.Equal("", (string)Read(Send(HttpMethod.Post, "api/fileupload", new MultipartFormDataContent { { new StringContent("x"), "x" } })));
            var script = new MultipartFormDataContent { { new StringContent("x"), "f1", "a.aspx" } };
            Assert.Equal(HttpStatusCode.BadRequest, Send(HttpMethod.Post, "api/fileupload", script).StatusCode);
        }

        [Fact]
        public void UnhandledApiErrorIsLogged()
        {
            // Place 99999 does not exist, so Checkin throws NullReferenceException and the API
            // answers 500. The exception logger must then have written the type and method to
            // error.log.
            Assert.Equal(HttpStatusCode.InternalServerError, Send(HttpMethod.Post, "api/checkin/checkin?diaDiemID=99999&detail=x&tongHop=y").StatusCode);
            // The path climbs four directories from the test output folder to reach the site's
            // src/App_Data.
            var log = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "../../../../src/App_Data/logs/error.log"));
            Assert.Contains("NullReferenceException", log);
            Assert.Contains("CheckinController.Checkin", log);
        }
    }
}

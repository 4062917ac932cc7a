using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using DrameNo.Models;
using System.Device.Location;

namespace DrameNo.Controllers
{
    /// <summary>
    /// Quản lý địa điểm
    /// </summary>
    [Authorize]
    public class DiaDiemController : BaseController
    {
        ApplicationDbContext dbContext = ApplicationDbContext.Create();
        /// <summary>
        /// Radius in meters. The comparison is strict: a place 499 m away is returned, one at
        /// exactly 500 m is not.
        /// </summary>
        public static double MAX_RANGE_FIND = 500; //in meter

        #region Basic
        /// <summary>
        /// Lấy thông tin chi tiết 1 địa điểm theo ID
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public DiaDiem Detail(int id)
        {
            // Null for an unknown id or a deleted place (TrangThai -1).
            var detail = dbContext.Diadiems.Where(x => x.TrangThai == 1 && x.ID==id).FirstOrDefault();
            return detail;
        }

        /// <summary>
        /// Lấy tất cả các địa điểm (Dùng cho việc chọn trên Mobile)
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public IEnumerable<DiaDiem> GetAll()
        {
            var records = dbContext.Diadiems.Where(x => x.TrangThai == 1).ToList();
            return records;
        }

        /// <summary>
        /// Lấy danh sách địa điểm gần chỗ đang đứng hiện tại
        /// </summary>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        /// <returns></returns>
        [HttpGet]
        public IEnumerable<DiaDiem> LayDanhSachDiaDiemGanDay(double latitude, double longitude)
        {
            // Throws ArgumentOutOfRangeException when latitude is outside -90..90 or longitude
            // outside -180..180.
            GeoCoordinate curPosition = new GeoCoordinate(latitude, longitude);
            var allDiaDiems = dbContext.Diadiems.Where(x => x.TrangThai == 1);
            List<DiaDiem> diadiems = new List<DiaDiem>();

            // Every active place is loaded and the distance is checked in memory, because
            // GetDistanceTo cannot run in the database query.
            foreach (var diaDiem in allDiaDiems)
            {
                GeoCoordinate targetGeo = new GeoCoordinate(diaDiem.Lat, diaDiem.Long);
                double distanceMeters = curPosition.GetDistanceTo(targetGeo);
                if (distanceMeters < MAX_RANGE_FIND)
                {
                    diadiems.Add(diaDiem);
                }
            }

            return diadiems;
        }


        /// <summary>
        /// Tạo mới địa điểm
        /// </summary>
        /// <param name="diaDiem"></param>
        /// <returns></returns>
        [HttpPost]
        public int Create([FromBody] DiaDiem diaDiem)
        {
            dbContext.Diadiems.Add(diaDiem);
            // Audit fields and TrangThai are set on the server, overriding whatever the client
            // sent. The returned ID is only filled in after SaveChanges.
            diaDiem.NguoiCapNhat = GetUserId();
            diaDiem.NgayCapNhat = DateTime.Now;
            diaDiem.TrangThai = 1;
            dbContext.SaveChanges();
            return diaDiem.ID;
        }

        /// <summary>
        /// Cập nhật địa điểm
        /// </summary>
        /// <param name="diaDiem"></param>
        /// <returns></returns>
        [HttpPost]
        public int Update(DiaDiem diaDiem)
        {
            // Attach plus Modified writes every column from the request body as sent, including
            // TrangThai and the audit fields.
            dbContext.Diadiems.Attach(diaDiem);
            dbContext.Entry(diaDiem).State = System.Data.Entity.EntityState.Modified;
            dbContext.SaveChanges();
            return 1;
        }

        /// <summary>
        /// Xoá 1 địa điểm
        /// </summary>
        /// <param name="diaDiemId"></param>
        /// <returns></returns>
        [HttpPost]
        public int Delete(int diaDiemId)
        {
            // Soft delete: TrangThai -1 hides the place from Detail, GetAll and the nearby search.
            // Returns 0 on success and -1 for an unknown id.
            var diaDiem = dbContext.Diadiems.Find(diaDiemId);
            if (diaDiem == null)
            {
                return -1;
            }
            diaDiem.TrangThai = -1;
            dbContext.SaveChanges();
            return 0;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                dbContext.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Web API endpoints for authenticated users that list, create and edit check-ins against a
 * location (Diadiems), all through one ApplicationDbContext per controller. Listing joins
 * check-ins to their location, keeps only rows with TrangThai 1, and orders them newest first.
 * Creating a check-in saves it, then copies the user name, the time and the status onto the
 * location's latest-check-in fields. Updating changes only the detail text and the audit fields.
 * The context is disposed together with the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using DrameNo.Models;

namespace DrameNo.Controllers
{
    /// <summary>
    /// Quản lý checkin
    /// </summary>
    [Authorize]
    public class CheckinController : BaseController
    {
        /// <summary>
        /// Created with the controller and released in Dispose, so every query and save in one
        /// request shares its change tracking.
        /// </summary>
        ApplicationDbContext dbContext = ApplicationDbContext.Create();

        #region Search Checkin
        /// <summary>
        /// Tìm kiếm checkin
        /// </summary>
        /// <param name="diaDiemId"></param>
        [HttpGet]
        public List<CheckInView> GetListCheckin(int? diaDiemId = null)
        {
            // The null test lets one query serve both cases: with diaDiemId null every active
            // check-in is returned, otherwise only those for that location. The inner join drops
            // check-ins whose location is missing.
            var checkins = 
            from checkIn in dbContext.Checkins
            join diaDiem in dbContext.Diadiems on checkIn.DiaDiemID equals diaDiem.ID
            where (diaDiemId==null || checkIn.DiaDiemID == diaDiemId) && checkIn.TrangThai == 1
            orderby checkIn.NgayThucHien descending
            select new CheckInView
            {
                ID = checkIn.ID,
                DiaDiemID = diaDiem.ID,
                DiaDiemName = diaDiem.Name,
                NguoiThucHienName = checkIn.NguoiThucHien.UserName,
                TrangThaiCheckin = checkIn.TrangThaiCheckin,
                NgayThucHien = checkIn.NgayThucHien,
                Detail = checkIn.Detail
            };

            // ToList runs the query here, while the context is still alive.
            return checkins.ToList();
        }
        /// <summary>
        /// Flat shape sent to the client. It carries the location name and the performer's user
        /// name instead of the related entities.
        /// </summary>
        public class CheckInView
        {
            public int ID;
            public int DiaDiemID;
            public string DiaDiemName;
            public string NguoiThucHienName;
            public string TrangThaiCheckin;
            public DateTime NgayThucHien;
            public string Detail;
        }
        #endregion

        #region Checkin
        /// <summary>
        /// Checkin
        /// </summary>
        /// <param name="diaDiemID"></param>
        /// <param name="detail"></param>
        /// <param name="tongHop"></param>
        /// <returns></returns>
        [HttpPost]
        public int Checkin(int diaDiemID, string detail,string tongHop)
        {
            // The same id is recorded as the updater and is used to load the performing user.
            var currentUser = GetUserId();
            var checkInRecord = new CheckIn()
            {
                DiaDiemID = diaDiemID,
                NguoiCapNhat = currentUser,
                NgayCapNhat = DateTime.Now,
                TrangThai = 1,
                NgayThucHien = DateTime.Now,
                Detail = detail,
                NguoiThucHien = dbContext.Users.Find(currentUser),
                TrangThaiCheckin = tongHop
            };
            dbContext.Checkins.Add(checkInRecord);
            // The check-in is saved on its own first; the location's summary fields are written by
            // a second save below.
            dbContext.SaveChanges();

            var diaDiem = dbContext.Diadiems.Find(diaDiemID);
            // Copies the current user's name, the time and the tongHop status onto the location,
            // so the location shows its latest check-in without a query on Checkins.
            diaDiem.NguoiCheckinGanNhat = dbContext.Users.Where(x => x.ID == currentUser).Select(x => x.UserName).FirstOrDefault();
            diaDiem.NgayCheckinGanNhat = DateTime.Now;
            diaDiem.TrangThaiCheckinGanNhat = tongHop;
            dbContext.Entry(diaDiem).State = System.Data.Entity.EntityState.Modified;
            dbContext.SaveChanges();
            
            // Always returns 1; errors come back as exceptions rather than as a return code.
            return 1;
        }
        #endregion

        #region UpdateCheckin
        /// <summary>
        /// Update thông tin checkin
        /// </summary>
        /// <param name="checkinId"></param>
        /// <param name="noiDung"></param>
        /// <returns></returns>
        [HttpPost]
        public int UpdateCheckin(int checkinId, string noiDung)
        {
            var currentUser = GetUserId();
            var checkInRecord = dbContext.Checkins.Where(x => x.ID == checkinId).FirstOrDefault();
            // Returns -1 when no check-in has this id; otherwise it saves and returns 1.
            if (checkInRecord == null)
            {
                return -1;
            }
            // Only the detail text and the audit fields change; the location, performer and
            // check-in status keep their values from creation.
            checkInRecord.Detail = noiDung;
            checkInRecord.NguoiCapNhat = currentUser;
            checkInRecord.NgayCapNhat = DateTime.Now;
           
            dbContext.Entry(checkInRecord).State = System.Data.Entity.EntityState.Modified;
            dbContext.SaveChanges();

            return 1;
        }
        #endregion

        /// <summary>
        /// Releases the shared context when the controller is disposed.
        /// </summary>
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

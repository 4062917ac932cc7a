using System;

namespace DrameNo.Models
{
    /// <summary>
    /// A place with Lat/Long coordinates, a status and the ID of the last user to update it. The
    /// Ganh Nhat fields carry the latest check-in's user name, date and status text, as the detail
    /// API returns them.
    /// </summary>
    public class DiaDiem
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public double Lat { get; set; }
        public double Long { get; set; }
        public int TrangThai { get; set; }
        public int NguoiCapNhat { get; set; }
        public DateTime NgayCapNhat { get; set; }
        public string NguoiCheckinGanNhat { get; set; }
        public DateTime? NgayCheckinGanNhat { get; set; }
        public string TrangThaiCheckinGanNhat { get; set; }
        public string DiaChi { get; set; }
    }
}

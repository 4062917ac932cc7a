/*
 * A check-in at a place, found by DiaDiemID. It holds when it happened, free Detail text, the User
 * in NguoiThucHien, and its status as both an int and a string.
 */
using System;

namespace DrameNo.Models
{
    public class CheckIn
    {
        public int ID { get; set; }
        public int DiaDiemID { get; set; }
        public int NguoiCapNhat { get; set; }
        public DateTime NgayCapNhat { get; set; }
        public int TrangThai { get; set; }
        public DateTime NgayThucHien { get; set; }
        public string Detail { get; set; }
        public User NguoiThucHien { get; set; }
        public string TrangThaiCheckin { get; set; }
    }
}

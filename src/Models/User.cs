namespace DrameNo.Models
{
    /// <summary>
    /// A login account that the Basic handler matches by UserName and hashed Password.
    /// </summary>
    public class User
    {
        public int ID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}

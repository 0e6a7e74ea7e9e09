/*
 * A plain holder for a user name and a password, both settable strings.
 */
namespace MvcApplication2.Models
{
    public class T1
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}

/*
 * A record owned by a user through UserName that holds its T3 location points. The constructor
 * starts T3 as an empty set.
 */
using System.Collections.Generic;

namespace MvcApplication2.Models
{
    public class T2
    {
        public T2()
        {
            this.T3 = new HashSet<T3>();
        }

        public string IMIE { get; set; }
        public string CNAME { get; set; }
        public string CMOBILE { get; set; }
        public string UserName { get; set; }
    
        public virtual T1 T1 { get; set; }
        public virtual ICollection<T3> T3 { get; set; }
    }
}

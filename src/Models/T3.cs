/*
 * One stored coordinate pair, linked to its T2 through CIMIE. DATE may be null.
 */
using System;

namespace MvcApplication2.Models
{
    public class T3
    {
        public int Id { get; set; }
        public double LONG { get; set; }
        public double LAT { get; set; }
        public Nullable<System.DateTime> DATE { get; set; }
        public string CIMIE { get; set; }
    
        public virtual T2 T2 { get; set; }
    }
}

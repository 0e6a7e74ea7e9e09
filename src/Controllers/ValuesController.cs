/*
 * Receives location reports through the Web API route and stores each one as a T3 row. The other
 * actions return fixed strings or do nothing.
 */
using MvcApplication2.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

namespace MvcApplication2.Controllers
{
    public class ValuesController : ApiController
    {
        Database1Entities db = new Database1Entities();
        // GET api/values
        public IEnumerable<string> Get()
        {
            return new string[] { "value1", "value2" };
        }
        // GET api/values/5
        public string Get(int id)
        {
            return "value";
        }

        // POST api/values
        public void Post(string imei, float lat, float lon)
        {
            // imei, lat and lon are simple types, so Web API binds them from the URI. DATE is left
            // null, and CIMIE ties the point to its T2.
            T3 x = new T3();
            x.CIMIE = imei;
            x.LAT = lat;
            x.LONG = lon;
            db.T3.Add(x);
            db.SaveChanges();
        }

        // PUT api/values/5
        public void Put(int id, [FromBody]string value)
        {
        }

        // DELETE api/values/5
        public void Delete(int id)
        {
        }
    }
}

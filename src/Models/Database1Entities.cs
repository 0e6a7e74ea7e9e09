/*
 * Entity Framework context over T1, T2 and T3, built from the connection string named
 * Database1Entities. It rewraps save errors with more readable messages.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Linq;

namespace MvcApplication2.Models
{
    public class Database1Entities : DbContext
    {
        public Database1Entities()
            : base("name=Database1Entities")
        {
        }
        public override int SaveChanges()
        {
            try
            {
                return base.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                // Get the inner exception
                var innerException = e.InnerException;
                // Walks to the deepest inner exception, which usually holds the database's own
                // message, and rethrows only that text.
                while (innerException.InnerException != null)
                {
                    innerException = innerException.InnerException;
                }

                // Throw a new exception with the message of the inner exception
                throw new Exception(innerException.Message);
            }
            catch (DbEntityValidationException dbEx)
            {
                // Joins every validation message with "; ", for example "Name required; Too long".
                var outputMsg = string.Join("; ", dbEx.EntityValidationErrors.SelectMany(x => x.ValidationErrors).Select(x => x.ErrorMessage));

                throw new DbEntityValidationException(dbEx.Message + " The validation errors are: " + outputMsg, dbEx.EntityValidationErrors);
            }

        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Stops Code First from building the model, so the mapping must come from the model
            // named in the connection string.
            throw new UnintentionalCodeFirstException();
        }

        public DbSet<T1> T1 { get; set; }
        public DbSet<T2> T2 { get; set; }
        public DbSet<T3> T3 { get; set; }
    }
}

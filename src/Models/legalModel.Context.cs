/*
 * Entity Framework context over the four tables, opened from the configured connection string
 * named legalEntities1.
 */
namespace legalForum.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class legalEntities1 : DbContext
    {
        public legalEntities1()
            : base("name=legalEntities1")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here stops Entity Framework from deriving the mapping from these classes,
            // so it must come from the connection's model metadata.
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<case1> case1 { get; set; }
        public DbSet<client> clients { get; set; }
        public DbSet<hearing> hearings { get; set; }
        public DbSet<lawyer> lawyers { get; set; }
    }
}

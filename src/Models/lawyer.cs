/*
 * Entity for a lawyer account. lawyer_name and pass are the fields signin matches, and clients
 * holds the clients whose lawyer_id points here.
 */
namespace legalForum.Models
{
    using System.Collections.Generic;
    
    public class lawyer
    {
        public lawyer()
        {
            this.clients = new HashSet<client>();
        }
    
        public int lawyer_id { get; set; }
        public string lawyer_name { get; set; }
        public string lawyer_age { get; set; }
        public string lawyer_type { get; set; }
        public string address { get; set; }
        public string pass { get; set; }
    
        public virtual ICollection<client> clients { get; set; }
    }
}

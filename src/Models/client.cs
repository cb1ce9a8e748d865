/*
 * Entity for a client: sign-in name and password, age kept as text, an optional owning lawyer
 * through lawyer_id, and the client's cases.
 */
namespace legalForum.Models
{
    using System;
    using System.Collections.Generic;
    
    public class client
    {
        public client()
        {
            // Starts empty so a new client's case collection is never null.
            this.case1 = new HashSet<case1>();
        }
    
        public int client_id { get; set; }
        public string client_name { get; set; }
        public string client_age { get; set; }
        public Nullable<int> lawyer_id { get; set; }
        public string password { get; set; }
        public virtual ICollection<case1> case1 { get; set; }
        public virtual lawyer lawyer { get; set; }

        public object case_status { get; set; }
    }
}

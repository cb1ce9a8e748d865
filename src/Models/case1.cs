/*
 * Entity for a case, optionally tied to a client through client_id, holding the hearings whose
 * case_id points back to it.
 */
namespace legalForum.Models
{
    using System;
    using System.Collections.Generic;
    
    public class case1
    {
        public case1()
        {
            // Starts with an empty set, so a new case can take hearings without a null check.
            this.hearings = new HashSet<hearing>();
        }
    
        public int case_id { get; set; }
        public string case_type { get; set; }
        public string case_status { get; set; }
        public Nullable<int> client_id { get; set; }
    
        public virtual client client { get; set; }
        public virtual ICollection<hearing> hearings { get; set; }
    }
}

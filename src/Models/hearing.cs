/*
 * Entity for one hearing: an optional date and description, linked to its case through the
 * nullable case_id.
 */
namespace legalForum.Models
{
    using System;
    
    public class hearing
    {
        public int hearing_id { get; set; }
        public Nullable<System.DateTime> hearing_date { get; set; }
        public string description { get; set; }
        public Nullable<int> case_id { get; set; }
    
        public virtual case1 case1 { get; set; }
    }
}

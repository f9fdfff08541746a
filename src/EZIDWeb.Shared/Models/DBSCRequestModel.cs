/*
 * Holds a stored smart card request: who asked, who it is assigned to, card type, request date,
 * reason, and whether it was approved.
 */
namespace EZIDWeb.Shared.Models
{
    public class DBSCRequestModel
    {
        public string RequestID { get; set; }
        public bool Approved { get; set; }
        public DateTime DateRequested { get; set; }
        public string SCType { get; set; }
        public string Requester { get; set; }
        public string SCAssignedTo { get; set; }
        public string ReasonForRequest { get; set; }
    }
}

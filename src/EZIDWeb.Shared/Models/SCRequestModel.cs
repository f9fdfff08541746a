/*
 * Holds a smart card order: card type, a postal address, the reason, and, when BehalfSomeone is
 * set, the email of the person it is for.
 */
namespace EZIDWeb.Shared.Models
{
    public class SCRequestModel
    {
        public string SCType { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public bool BehalfSomeone { get; set; }
        public string SomeOnesEmail { get; set; }
        public string ReasonForRequest { get; set; }
    }
}

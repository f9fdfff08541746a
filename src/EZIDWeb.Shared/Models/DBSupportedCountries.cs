/*
 * Holds the name of one supported country.
 */
namespace EZIDWeb.Shared.Models
{
    public class DBSupportedCountries
    {
        public string CountryName { get; set; }
    }
}

/*
 * Serializable pair of a key name and its image file name, under fixed JSON property names.
 */
using System.Text.Json.Serialization;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace EZIDSharedComponents.Models
{

    public class SCImageModel
    {
        public SCImageModel() { }

        public SCImageModel(string keyName) { 
            KeyName = keyName;
            // Lowercases, then strips digits and whitespace: "Key 5" becomes "key.png".
            ImageUrl = Regex.Replace(keyName.ToLower(), @"[0-9\s]+", "") + ".png";
        }

        [JsonPropertyName("ImageUrl")]
        public string ImageUrl { get; set; }

        [JsonPropertyName("KeyName")]
        public string KeyName { get; set; }
    }
}

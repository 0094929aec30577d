using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Project
{
    /// <summary>
    /// Json.NET adapter; a null object gives an empty string.
    /// </summary>
    public class Object2JsonSerializer : IObjectSerializer
    {

        /// <summary>
        /// Convert object data to string type for save to some storage
        /// </summary>
        public string SerializeObject(object obj)
        {
            if (obj == null)
                return string.Empty;
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Populate object by data received from storage
        /// </summary>
        public void PopulateObject(object obj, string data)
        {
            // Null targets and empty data leave the object unchanged.
            if (obj == null || string.IsNullOrEmpty(data))
                return;

            try
            {
                JsonConvert.PopulateObject(data, obj);
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }
    }
}

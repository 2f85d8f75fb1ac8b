/*
 * Keeps one shared map from order-creation method name to visibility, and serializes it to JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GarmeNix.Views.Pages.Fragment_Pages.Home_Pages
{
    public static class OrderCreationMethodsListView
    {
        /// <summary>
        /// Which order-creation methods are shown, by name.
        /// </summary>
        public static Dictionary<string, bool> OrderItemViewInfo { get; } = new Dictionary<string, bool>();

        /// <summary>
        /// The whole map becomes a JSON object, such as {"Market":true}. An empty map gives {}.
        /// </summary>
        public static string GetJsonSerializedOrderItemViewInfo() => JsonConvert.SerializeObject(OrderItemViewInfo);
    }
}

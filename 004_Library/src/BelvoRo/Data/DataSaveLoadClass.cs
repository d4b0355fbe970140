/*
 * Converts a DataClass tree to and from JSON with Newtonsoft.Json. String entries become string
 * properties and child entries become nested objects, written in key order. Both directions can
 * work on a named child of the given data instead of the data itself.
 */
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BelvoRo.Data
{
    /// <summary>
    /// DataClass を 1 行の JSON テキストに保存、JSON テキストから読み込む
    /// </summary>
    public class DataSaveLoadClass
    {
        /// <summary>
        /// データ (name 指定時はその子データ) を改行を含まない JSON テキストにする。
        /// </summary>
        public string GetSaveString(DataClass data, string name = "")
        {
            // A name that is missing or holds a string saves as an empty object "{}" rather than
            // throwing.
            if (!string.IsNullOrEmpty(name)) data = data.Thread(name) ?? new DataClass();
            return ToJObject(data).ToString(Formatting.None);
        }

        /// <summary>
        /// JSON テキストを data (name 指定時はその名前の子データ) に読み込む。
        /// </summary>
        public void LoadString(DataClass data, string text, string name = "")
        {
            // CreateThread replaces any existing entry of that name with an empty child, so its
            // old contents are discarded. Without a name, loaded entries merge into data and
            // overwrite keys with the same name.
            if (!string.IsNullOrEmpty(name)) data = data.CreateThread(name);
            // DateParseHandling.None keeps date-like strings as their original text instead of
            // turning them into DateTime values. JObject.Load requires the text to be a JSON
            // object.
            using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
            {
                Load(data, JObject.Load(reader));
            }
        }

        private static JObject ToJObject(DataClass data)
        {
            var obj = new JObject();
            foreach (var key in data.Key)
            {
                obj.Add(key, data.DataType(key) == DataClass.eDataType.THREAD ? (JToken)ToJObject(data.Thread(key)) : data.DataValue(key));
            }
            return obj;
        }

        private static void Load(DataClass data, JObject obj)
        {
            foreach (var property in obj.Properties())
            {
                // Other token types are stored as the text of the token. A JSON null becomes null,
                // which AddData ignores, so null properties are not stored.
                if (property.Value is JObject child) Load(data.CreateThread(property.Name), child);
                else data.AddData(property.Value.Type == JTokenType.Null ? null : property.Value.ToString(), property.Name);
            }
        }
    }
}

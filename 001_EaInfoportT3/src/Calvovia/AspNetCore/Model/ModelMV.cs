/*
 * Model for a dynamic object detail and its editing. It identifies the object by kind, Guid and
 * string keys and holds detail items in a two-level int-keyed map. InputData carries values of any
 * type, while OutputData and SelectList carry strings. Every collection starts empty.
 */
using System.Collections.Generic;
using Calvovia.AspNetCore.DynamicDetail;
using Calvovia.Models.Infoport;

namespace Calvovia.AspNetCore.Model
{
    public class ModelMV
    {
        /// <summary>
        /// A new model describes an Element with an empty Guid until a caller sets them.
        /// </summary>
        public DetailKind Kind { get; set; } = DetailKind.Element;
        public string Guid { get; set; } = string.Empty;
        public IDictionary<string, string> Keys { get; set; } = new Dictionary<string, string>();
        public IDictionary<int, IDictionary<int, DynamicDetailItem>> DetailBundleItems { get; set; } = new Dictionary<int, IDictionary<int, DynamicDetailItem>>();

        //Data pro úpravu objektu
        public IDictionary<string, object> InputData { get; set; } = new Dictionary<string, object>();
        /// <summary>
        /// String-valued, unlike InputData, which holds values of any type.
        /// </summary>
        public IDictionary<string, string> OutputData { get; set; } = new Dictionary<string, string>();
        public IDictionary<string, IDictionary<string, string>> SelectList { get; set; } = new Dictionary<string, IDictionary<string, string>>();
        public CshtmlMessages Message { get; set; }

        public ModelType Type { get; set; }
        public int View { get; set; }
    }
}

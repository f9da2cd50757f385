/*
 * Generic data-contract envelope that pairs an untyped code and a message with an item count and a
 * typed payload.
 */
using System.Runtime.Serialization;

namespace PelviRen.Common.Code
{
    [DataContract]
    public class FastJsonResult<T>
    {
        [DataMember]
        public object code { get; set; }

        [DataMember]
        public string msg { get; set; }

        [DataMember]
        public int count { get; set; }

        [DataMember]
        public T data { get; set; }

    }

}

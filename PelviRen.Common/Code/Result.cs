/*
 * Operation outcome with a success flag and a message, plus a generic subclass that adds a typed
 * payload; both are marked for binary and data-contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace PelviRen.Common.Code
{
    [Serializable]  
    [DataContract]

    public class Result
    {
        [DataMember]
        public bool IsSucceed { get; set; }

        [DataMember]
        public string Message { get; set; }
    }

    /// <summary>
    /// 带泛型结果
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    [DataContract]

    public class Result<T> : Result
    {
        [DataMember]

        public T Data { get; set; }
    }

}

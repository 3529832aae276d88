/*
 * Declares a data-contract struct with one serialized member, Vendor.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace IAStorDataMgrSvcInterfaces
{
    [DataContract]
    public struct ServiceEnclosureEvent
    {
        /// <summary>
        /// Typed as object, so serializing needs its runtime type to be known.
        /// </summary>
        [DataMember]
        public object Vendor;
    }
}

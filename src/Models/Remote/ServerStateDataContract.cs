/*
 * Carries the server state read from the remote admin service. State is the only field that IsBusy
 * and HasError derive from. Error, ErrorDetails and Log are plain text alongside it. The two flags
 * are computed locally and are never serialized.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote
{
    [DataContract]
    public class ServerStateDataContract
    {
        [DataMember]
        public MmsProgress? State { get; set; }

        [XmlIgnore]
        [IgnoreDataMember]
        public bool IsBusy
        {
            get
            {
                // With no State, neither flag is set.
                if (State != null)
                {
                    switch (State.Value)
                    {
                        case MmsProgress.None:
                        case MmsProgress.Running:
                        case MmsProgress.Stopped:
                        case MmsProgress.Error:
                        case MmsProgress.DbInSingleUserMode:
                            return false;
                        // Any MmsProgress value not listed above counts as busy, including ones
                        // added to the enum later.
                        default:
                            return true;
                    }
                }
                return false;
            }
        }

        [XmlIgnore]
        [IgnoreDataMember]
        public bool HasError
        {
            get 
            {
                if (State != null)
                {
                    switch (State.Value)
                    {
                        // Stopped and DbInSingleUserMode count as errors, yet they are also not
                        // busy.
                        case MmsProgress.Stopped:
                        case MmsProgress.Error:
                        case MmsProgress.DbInSingleUserMode:
                            return true;
                        default:
                            return false;
                    }
                }
                return false;
            }
        }

        [DataMember]
        public string Error { get; set; }

        [DataMember]
        public string ErrorDetails { get; set; }

        [DataMember]
        public string Log { get; set; }
    }
}

using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Mitano.Common
{
    /// <summary>
    /// A proxy over a target object: each call made through its transparent proxy is handed to
    /// CallIntercepted, passed on to the target, and its return handed to ReturnIntercepted.
    /// </summary>
    public class InterceptionProxy : RealProxy
    {
        private MarshalByRefObject target;

        public event CallMessageHandler CallIntercepted;
        public event ReturnMessageHandler ReturnIntercepted;

        public InterceptionProxy(MarshalByRefObject Target)
            : base(Target.GetType())
        {
            target = Target;
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            if (CallIntercepted != null)
                CallIntercepted(this, call);

            IMethodReturnMessage ret = RemotingServices.ExecuteMessage(target, call);
            if (ReturnIntercepted != null)
                ReturnIntercepted(this, ret);

            return ret;
        }
    }
}

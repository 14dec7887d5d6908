/*
 * Tells whether the Facebook SDK is in the build, so that its manager calls it only when it is there.
 */
using System;
using System.Linq;

namespace Raldetra.Core.Utils
{
    public enum MethodInvokationStatus
    {
        Successful,
        Failed
    }

    public static class FacebookLibraryExistenceChecker
    {
        public static MethodInvokationStatus Status =>
            AppDomain.CurrentDomain.GetAssemblies().Any(assembly => assembly.GetType("Facebook.Unity.FB") != null)
                ? MethodInvokationStatus.Successful
                : MethodInvokationStatus.Failed;
    }
}

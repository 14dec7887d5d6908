/*
 * Report that HandleRemoteConfigIssue fills in and serializes with JsonUtility; its public fields
 * become the JSON keys.
 */
using System;
using System.Collections.Generic;

[Serializable]
public struct RemoteConfigIssue
{
    public string applicationVersion;
    public List<AffectedParameter> affectedParameters;

    [Serializable]
    public struct AffectedParameter
    {
        public string parameterName;
        public string localDefault;
        public string received;
        public string applied;
        public string status;
    }
}

using System.Collections.Generic;
using System.Linq;

// Token: 0x02000002 RID: 2
public struct AnalyticsEvent
{
	// Token: 0x04000001 RID: 1
	private string m_name;

	// Token: 0x04000002 RID: 2
	private Dictionary<string, object> m_parameters;

	// Token: 0x17000001 RID: 1
	// (get) Token: 0x06000001 RID: 1 RVA: 0x01BF4834
	public string Name
	{
		get
		{
			return m_name;
		}
	}

	// Token: 0x17000002 RID: 2
	// (get) Token: 0x06000002 RID: 2 RVA: 0x01BF483C
	public Dictionary<string, object> Parameters
	{
		get
		{
			return m_parameters;
		}
	}

	// Token: 0x06000003 RID: 3 RVA: 0x01BF4844
	public AnalyticsEvent(string name)
	{
		m_name = name;
		m_parameters = new Dictionary<string, object>();
	}

	// Token: 0x06000004 RID: 4 RVA: 0x01BF48D0
	public AnalyticsEvent AddParameter(string parameterName, object value)
	{
		m_parameters[parameterName] = value;
		return this;
	}

	// Token: 0x06000005 RID: 5 RVA: 0x01BF4954
	public override string ToString()
	{
		return m_name + " {" + string.Join(", ", m_parameters.Select(parameter => parameter.Key + ": " + parameter.Value)) + "}";
	}
}

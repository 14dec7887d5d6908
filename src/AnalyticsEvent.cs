/*
 * Holds an event name and a parameter dictionary filled by chained AddParameter calls, printed as
 * the name followed by braced key: value pairs.
 */
using System.Collections.Generic;
using System.Linq;

public struct AnalyticsEvent
{
	private string m_name;

	private Dictionary<string, object> m_parameters;

	public string Name
	{
		get
		{
			return m_name;
		}
	}

	public Dictionary<string, object> Parameters
	{
		get
		{
			return m_parameters;
		}
	}

	public AnalyticsEvent(string name)
	{
		m_name = name;
		m_parameters = new Dictionary<string, object>();
	}

	public AnalyticsEvent AddParameter(string parameterName, object value)
	{
		m_parameters[parameterName] = value;
		// The returned struct copy shares the same dictionary, so each call in a chain adds to one
		// map.
		return this;
	}

	public override string ToString()
	{
		return m_name + " {" + string.Join(", ", m_parameters.Select(parameter => parameter.Key + ": " + parameter.Value)) + "}";
	}
}

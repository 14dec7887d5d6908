/*
 * Runs the tracking-permission startup step. ShowRequest compares the device OS version with a
 * minimum, saves a persistent flag that the request was made, and sends an analytics event. On a
 * supported version it subscribes to the plugin's completion event and then asks the OS. On an
 * unsupported version it sets Completed at once. When the plugin answers, the handler maps the
 * status to text, reports it, and sets Completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Balaso;
using UniRx;
using UnityEngine.iOS;
using Raldetra.Core.Analytics;
using IDFA.Config;
using Zenject;
using UnityDebug = UnityEngine.Debug;

namespace IDFA.Core
{
	public class IdfaController
	{
		public void ShowRequest()
		{
			bool isSupported = IdfaController.CheckIOSVersion();
			// The flag is saved before any dialog appears, and also on unsupported versions, so it
			// records the attempt rather than the answer.
			IdfaController.IsRequestShowed = true;
			string status = isSupported ? "Dialog_Was_Showed" : "IOS Version Invalid";
			// ToDictionary throws if the shared parameters also contain a "Version" or "Status"
			// key.
			this.m_analytics.CustomEvent("IDFA_Dialog_Request", new Dictionary<string, object>
			{
				{
					"Version",
					Device.systemVersion
				},
				{
					"Status",
					status
				}
			}.Concat(this.m_analyticsParams).ToDictionary(pair => pair.Key, pair => pair.Value));
			if (isSupported)
			{
				// Subscribe before requesting so the handler is attached when the result arrives.
				AppTrackingTransparency.OnAuthorizationRequestDone += this.OnAuthorizationRequestDone;
				AppTrackingTransparency.RequestTrackingAuthorization();
			}
			else
			{
				this.Completed.Value = true;
			}
		}

		private static bool CheckIOSVersion()
		{
			string systemVersion = Device.systemVersion;
			UnityDebug.Log($"<color=magenta>IDFA:CheckIOSVersion.systemVersion = {systemVersion}</color>");
			// For example, "16.1.1" gives 14.5 <= 16.1.1, so true; "14.4" gives false. Off iOS it is false.
			return UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer
				&& new Version(MIN_IOS_VERSION).CompareTo(new Version(systemVersion)) <= 0;
		}

		private static bool IsRequestShowed
		{
			get
			{
				// Returns false until the first write, because GetInt defaults to 0 for a missing
				// key.
				return UnityEngine.PlayerPrefs.GetInt(SHOWED_KEY) == 1;
			}
			set
			{
				UnityEngine.PlayerPrefs.SetInt(SHOWED_KEY, value ? 1 : 0);
			}
		}

		private void OnAuthorizationRequestDone(AppTrackingTransparency.AuthorizationStatus status)
		{
			string state;
			switch (status)
			{
			case AppTrackingTransparency.AuthorizationStatus.NOT_DETERMINED:
				state = "NotDetermined";
				break;
			case AppTrackingTransparency.AuthorizationStatus.RESTRICTED:
				state = "Restricted";
				break;
			case AppTrackingTransparency.AuthorizationStatus.DENIED:
				state = "Denied";
				break;
			case AppTrackingTransparency.AuthorizationStatus.AUTHORIZED:
				state = "Authorized";
				break;
			default:
				state = "Unknown";
				break;
			}
			UnityDebug.Log("<color=magenta>IDFA: auth request status=" + state + "</color>");
			this.m_analytics.CustomEvent("FACEBOOK_ANALYTICS_EVENT_PERMISSION_GRANTED_DIALOG_RESULT", new Dictionary<string, object>
			{
				{
					"result",
					state
				},
				{
					"os_version",
					Device.systemVersion
				}
			}.Concat(this.m_analyticsParams).ToDictionary(pair => pair.Key, pair => pair.Value));
			// Set for every status, including Denied, so a refusal still ends the step.
			this.Completed.Value = true;
		}

		private const string MIN_IOS_VERSION = "14.5";

		private const string SHOWED_KEY = "IDFA_REQUEST_SHOWED";

		[Inject]
		private IAnalytics m_analytics;

		/// <summary>
		/// Starts false; subscribers see it turn true once on either completion path.
		/// </summary>
		public readonly BoolReactiveProperty Completed = new BoolReactiveProperty(false);

		private readonly Dictionary<string, object> m_analyticsParams = IdfaAnalytics.Params;
	}
}

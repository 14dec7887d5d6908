/*
 * Runs the tracking-permission request as a startup step by calling the injected controller's
 * ShowRequest when executed; it completes once the controller reports the request answered.
 */
using JetBrains.Annotations;
using UniRx;
using IDFA.Core;
using Zenject;
using Modules.Core.Scripts.Waiters;

namespace IDFA.Scripts.Waiters
{
	[UsedImplicitly]
	public class IdfaWaiter : AbstractWaiter
	{
		public override int Order { get; }

		protected override void Execute()
		{
			this.m_idfaController.ShowRequest();
			this.m_idfaController.Completed.Where(completed => completed).First().Subscribe(_ => Complete(true));
		}

		[Inject]
		private IdfaController m_idfaController;
	}
}

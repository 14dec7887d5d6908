/*
 * Runs the tracking-permission request as a startup step by calling the injected controller's
 * ShowRequest when executed.
 */
using JetBrains.Annotations;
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
		}

		[Inject]
		private IdfaController m_idfaController;
	}
}

/*
 * Zenject-bound controller that subscribes to the PlayerGetIncome signal on Initialize and
 * unsubscribes the same handler on Dispose, so the bus stops calling it once the container tears
 * it down.
 */
using System;
using Content.Scripts.Signals;
using Raldetra.GameCore.Model;
using Modules.Core.Modules.Scripts.Model.User;
using Zenject;

public class CoinsController : IInitializable, IDisposable
{
    [Inject] private SignalBus m_signalBus;
    [Inject] private CustomGameConfig m_customGameConfig;
    [Inject] private User m_user;
    
    public void Initialize()
    {
        m_signalBus.Subscribe<PlayerGetIncome>(OnPlayerGetIncome);
    }

    public void Dispose()
    {
        m_signalBus.Unsubscribe<PlayerGetIncome>(OnPlayerGetIncome);
    }
    
    private void OnPlayerGetIncome(PlayerGetIncome obj)
    {
        m_user.CoinsCount += m_customGameConfig.GetCoinsCount(obj.IncomeType);
    }  
}

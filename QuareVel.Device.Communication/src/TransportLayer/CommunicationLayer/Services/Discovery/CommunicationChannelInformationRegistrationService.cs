/*
 * Keeps a thread-safe set of communication channel information entries and raises Changed only
 * when Add or Remove actually changes that set. Adding an entry that is already present does
 * nothing and raises no event. Removing an entry that is absent also does nothing and raises no
 * event. Whether two entries count as the same depends on the equality and hashing of
 * CommunicationChannelInformation itself.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

using CommunicationChannelRegistrationEventArgs = QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Registration.CommunicationChannelRegistrationEventArgs;
using CommunicationChannelRegistrationOperation = QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Registration.CommunicationChannelRegistrationOperation;
using ICommunicationChannelInformationRegistrationService = QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Registration.ICommunicationChannelInformationRegistrationService;

namespace QuareVel.Device.Communication.TransportLayer.CommunicationLayer.Services.Discovery;

internal class CommunicationChannelInformationRegistrationService : ICommunicationChannelInformationRegistrationService
{
    /// <summary>
    /// Only the keys matter here; Add stores every value as string.Empty, so the dictionary acts as
    /// a concurrent set.
    /// </summary>
    private readonly ConcurrentDictionary<CommunicationChannelInformation, string> _registration;
    
    #region Constructor

    public CommunicationChannelInformationRegistrationService()
    {
        _registration = new ConcurrentDictionary<CommunicationChannelInformation, string>();
    }

    #endregion
    
    #region Properties

    /// <summary>
    /// ToArray takes a snapshot, so callers can enumerate the result while other threads add or
    /// remove entries.
    /// </summary>
    public IEnumerable<CommunicationChannelInformation> CommunicationChannelInformation
        => _registration.Select(x => x.Key).ToArray();

    #endregion

    #region Events

    public event EventHandler<CommunicationChannelRegistrationEventArgs>? Changed;

    #endregion

    #region Public Methods
    
    public void Add(CommunicationChannelInformation communicationChannelInformation)
    {
        if (communicationChannelInformation is null)
        {
            throw new ArgumentNullException(nameof(communicationChannelInformation));
        }

        // TryAdd returns false when an equal entry is already registered, so a duplicate Add
        // returns before any event is raised.
        if (!_registration.TryAdd(communicationChannelInformation, string.Empty))
        {
            return;
        }

        // Handlers run on the caller's thread after the dictionary update, so they already see the
        // new entry in CommunicationChannelInformation.
        Changed?.Invoke(this, new CommunicationChannelRegistrationEventArgs(communicationChannelInformation, CommunicationChannelRegistrationOperation.Added));
    }
    
    public void Remove(CommunicationChannelInformation communicationChannelInformation)
    {
        if (communicationChannelInformation is null)
        {
            throw new ArgumentNullException(nameof(communicationChannelInformation));
        }

        // A Remove for an entry that is not registered returns here without raising Changed.
        if (!_registration.TryRemove(communicationChannelInformation, out _))
        {
            return;
        }

        Changed?.Invoke(this, new CommunicationChannelRegistrationEventArgs(communicationChannelInformation, CommunicationChannelRegistrationOperation.Removed));
    }
    
    #endregion
}

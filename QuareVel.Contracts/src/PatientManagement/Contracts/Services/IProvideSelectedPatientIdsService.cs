/*
 * Keeps a collection of selected patient Guids that can be reset, added to, removed from and
 * queried, and it exposes the PropertyChanged event of INotifyPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace QuareVel.PatientManagement.Contracts.Services;

public interface IProvideSelectedPatientIdsService : INotifyPropertyChanged
{
    IEnumerable<Guid> PatientIds { get; }
    
    void Reset();
    void AddToList(Guid patientId);
    void RemoveFromList(Guid patientId);
    bool IsPatientIdSelected(Guid patientId);
}

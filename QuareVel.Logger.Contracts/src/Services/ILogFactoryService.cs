/*
 * Contract for getting an ILogger for a given log name.
 */
using System.ComponentModel;

namespace QuareVel.Logger.Contracts.Services;

public interface ILogFactoryService
{
    ILogger Create([Localizable(false)] string logName);
}

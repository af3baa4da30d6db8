/*
 * Declares a parameterless getter for the splash screen's Type.
 */
using System;

namespace QuareVel.UserInterface.Contracts.Gui.Services.SplashScreens;

public interface IProvideSplashScreenTypeService
{
    Type Get();
}

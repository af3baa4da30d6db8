/*
 * Holds a SHA string passed at construction, read back through ShaValue.
 */
using System;

namespace QuareVel.Assembly.Contracts.Model;

public class ShaAttribute(string shaValue) : Attribute
{
  public string ShaValue { get; } = shaValue;
}

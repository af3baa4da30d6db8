/*
 * Encodes a risk indicator answer in a 16-bit integer, with Unknown as zero.
 */
using System;

namespace QuareVel.RiskIndicatorManagement.Model;

public enum RiskIndicatorValueType: Int16
{
  Unknown = 0,
  No = 1,
  Yes = 2
}

/*
 * Rules combine as bit flags, each rule owning one bit; Ignore is zero, so it sets no bit.
 */
using System;

namespace QuareVel.Statistics;

[Flags]
public enum MissingDoBRuleType
{
  Ignore = 0,
  UseFirstTestDate = 1 << 0,
  UseCreationTimeStamp = 1 << 1
}

/*
 * Lets an object carry extra tag data as a byte array, with a nullable Guid for its type and
 * another for its checksum.
 */
using System;

namespace QuareVel.TagManagement.Contracts.Model;

public interface IProvideAdditionalTagContentData
{
  Guid? AdditionalTagDataType { get; set; }
  Guid? AdditionalTagDataCheckSum { get; set; }
  byte[] AdditionalTagData { get; set; }
}

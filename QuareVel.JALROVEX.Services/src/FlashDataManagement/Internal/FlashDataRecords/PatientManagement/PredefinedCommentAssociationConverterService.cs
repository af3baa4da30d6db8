/*
 * Converts predefined comment associations to and from device flash records; each one ties a
 * PredefinedCommentId to a ReferenceId and a user. The outbound overload copies the input into an
 * array only when it is not one already, and it skips null entries. The inbound overload
 * enumerates the input directly and keeps only non-null results. Both private converters return
 * null when PredefinedCommentId equals Guid.Empty. On the way in, a missing or Guid.Empty record
 * id is replaced by a newly generated AssociationId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.FlashDataRecords.CommentManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;
using QuareVel.CommentManagement.Model;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.PatientManagement
{
    /// <inheritdoc cref="IConvertPredefinedCommentAssociationService" />
    internal class PredefinedCommentAssociationConverterService : IConvertPredefinedCommentAssociationService
    {
        /// <inheritdoc cref="IConvertPredefinedCommentAssociationService.Convert(IEnumerable{PredefinedCommentAssociation})" />
        public IEnumerable<PredefinedCommentAssociationFlashRecord> Convert(IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociationList)
        {
            if (predefinedCommentAssociationList == null)
            {
                throw new ArgumentNullException(nameof(predefinedCommentAssociationList));
            }

            // An array input is used directly. Any other sequence is enumerated once into an
            // array.
            var writePredefinedCommentAssociationList = predefinedCommentAssociationList is PredefinedCommentAssociation[]
                ? (PredefinedCommentAssociation[]) predefinedCommentAssociationList
                : predefinedCommentAssociationList.ToArray();

            var devicePredefinedCommentAssociationList = new List<PredefinedCommentAssociationFlashRecord>();
            foreach (var predefinedCommentAssociation in writePredefinedCommentAssociationList)
            {
                if (predefinedCommentAssociation is null) continue;

                var devicePredefinedCommentAssociation = Convert(predefinedCommentAssociation);
                devicePredefinedCommentAssociationList.Add(devicePredefinedCommentAssociation);
            }

            return devicePredefinedCommentAssociationList;
        }


        /// <inheritdoc cref="IConvertPredefinedCommentAssociationService.Convert(IEnumerable{PredefinedCommentAssociationFlashRecord})" />
        public IEnumerable<PredefinedCommentAssociation> Convert(IEnumerable<PredefinedCommentAssociationFlashRecord> devicePredefinedCommentAssociationList)
        {
            if (devicePredefinedCommentAssociationList == null)
            {
                throw new ArgumentNullException(nameof(devicePredefinedCommentAssociationList));
            }

            var predefinedCommentAssociationList = new List<PredefinedCommentAssociation>();
            foreach (var devicePredefinedCommentAssociation in devicePredefinedCommentAssociationList)
            {
                var predefinedCommentAssociation = Convert(devicePredefinedCommentAssociation);
                // Records whose PredefinedCommentId equals Guid.Empty come back as null from the
                // per-record overload and are left out here.
                if (predefinedCommentAssociation != null)
                {
                    predefinedCommentAssociationList.Add(predefinedCommentAssociation);
                }
            }
            
            return predefinedCommentAssociationList;
        }


        private PredefinedCommentAssociationFlashRecord Convert(PredefinedCommentAssociation predefinedCommentAssociation)
        {
            if (predefinedCommentAssociation == null)
            {
                throw new ArgumentNullException(nameof(predefinedCommentAssociation));
            }

            // An association whose PredefinedCommentId equals Guid.Empty produces no record; the
            // method returns null instead.
            if(predefinedCommentAssociation.PredefinedCommentId == Guid.Empty) return null;
            
            // CreationDate falls back to Created when CreationDate holds its type's default value,
            // so an association that never had a CreationDate set is dated by Created instead.
            var devicePredefinedCommentAssociation = new PredefinedCommentAssociationFlashRecord
            {
                PrimaryRecordId = predefinedCommentAssociation.AssociationId,
                ReferenceId = predefinedCommentAssociation.ReferenceId,
                PredefinedCommentId = predefinedCommentAssociation.PredefinedCommentId,
                UserId = predefinedCommentAssociation.UserAccountId,
                CreationDate = predefinedCommentAssociation.CreationDate != default ? predefinedCommentAssociation.CreationDate : predefinedCommentAssociation.Created
            };
            
            return devicePredefinedCommentAssociation;
        }

        private PredefinedCommentAssociation Convert(PredefinedCommentAssociationFlashRecord predefinedCommentAssociationFlashRecord)
        {
            if (predefinedCommentAssociationFlashRecord == null)
            {
                throw new ArgumentNullException(nameof(predefinedCommentAssociationFlashRecord));
            }

            if(predefinedCommentAssociationFlashRecord.PredefinedCommentId == Guid.Empty) return null;

            var predefinedCommentAssociation = new PredefinedCommentAssociation();
            // A record id that is absent or Guid.Empty is replaced by a new Guid, so converting
            // the same record twice gives two different AssociationIds. A non-empty id is kept as
            // it is.
            if (predefinedCommentAssociationFlashRecord.PrimaryRecordId.HasValue &&
                predefinedCommentAssociationFlashRecord.PrimaryRecordId.Value != Guid.Empty)
            {
                predefinedCommentAssociation.AssociationId = predefinedCommentAssociationFlashRecord.PrimaryRecordId.Value;
            }
            else
            {
                predefinedCommentAssociation.AssociationId = Guid.NewGuid();
            }
            // Without a ReferenceId, the association keeps its default ReferenceId.
            if (predefinedCommentAssociationFlashRecord.ReferenceId.HasValue)
            {
                predefinedCommentAssociation.ReferenceId = predefinedCommentAssociationFlashRecord.ReferenceId.Value;
            }
            predefinedCommentAssociation.PredefinedCommentId = predefinedCommentAssociationFlashRecord.PredefinedCommentId;
            // A missing CreationDate becomes its type's default through GetValueOrDefault. If the
            // association is written out again, the outbound converter then falls back to Created.
            predefinedCommentAssociation.CreationDate = predefinedCommentAssociationFlashRecord.CreationDate.GetValueOrDefault();
            predefinedCommentAssociation.UserAccountId = predefinedCommentAssociationFlashRecord.UserId;
            
            return predefinedCommentAssociation;
        }

    }
}

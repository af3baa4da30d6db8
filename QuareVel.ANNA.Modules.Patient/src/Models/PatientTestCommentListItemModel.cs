/*
 * Holds one comment attached to a patient test as change-notifying properties for data binding,
 * filled once from the constructor's arguments.
 */
using System;
using DevExpress.Mvvm;

namespace QuareVel.ANNA.Modules.Patient.Models
{
	public class PatientTestCommentListItemModel : BindableBase
	{
		public Guid Id
		{
			get => GetProperty(() => Id);
			set => SetProperty(() => Id, value);
		}

		public Guid? PredefinedCommentId
		{
			get => GetProperty(() => PredefinedCommentId);
			set => SetProperty(() => PredefinedCommentId, value);
		}

		public string CommentText
		{
			get => GetProperty(() => CommentText);
			set => SetProperty(() => CommentText, value);
		}

		public DateTime? CreationDate
		{
			get => GetProperty(() => CreationDate);
			set => SetProperty(() => CreationDate, value);
		}

		public string Examiner
		{
			get => GetProperty(() => Examiner);
			set => SetProperty(() => Examiner, value);
		}

		public byte[] PhotoRawData
		{
			get => GetProperty(() => PhotoRawData);
			set => SetProperty(() => PhotoRawData, value);
		}

		/// <summary>
		/// Values are stored as given with no checks, so nulls pass through. The photo array is
		/// kept by reference, so later changes to that array are visible through PhotoRawData.
		/// </summary>
		public PatientTestCommentListItemModel(Guid commentId, Guid? predefinedCommentId, string commentTextText, 
			string examiner, DateTime? creationDate, byte[] photoRawData)
		{
			Id = commentId;
			PredefinedCommentId = predefinedCommentId;
			CommentText = commentTextText;
			Examiner = examiner;
			CreationDate = creationDate;
			PhotoRawData = photoRawData;
		}
	}
}

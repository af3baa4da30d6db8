/*
 * Holds one patient demographics comment as a bindable object: its id, optional predefined-comment
 * id, text, examiner, creation date and photo bytes, each stored through DevExpress BindableBase
 * so that assigning a value raises change notification.
 */
using DevExpress.Mvvm;
using System;

namespace QuareVel.ANNA.Modules.Patient.Models;

public class PatientDemographicsComment : BindableBase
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
	/// Copies each argument straight into its property; the photo array is stored by reference, so
	/// later changes the caller makes to that array show here.
	/// </summary>
	public PatientDemographicsComment(Guid commentId, Guid? predefinedCommentId, string commentTextText,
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

/*
 * Gathers one patient's data for export by extending the patient information DTO. It adds
 * pediatrician and audiologist contact records, patient and test comments, tests, test tag
 * associations and maximum modification dates. Whoever fills the object sets each part; only the
 * per-test date dictionary is created up front.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.PatientManagement.Model;
using QuareVel.TagManagement.Model;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace QuareVel.Dto.DataExchange
{
	public class DtoExportPatientData: PatientManagement.DtoPatientInformation
	{
		public ContactType Pediatrician { get; set; }
		public Contact PediatricianContact { get; set; }
		public ContactAddress PediatricianAddress { get; set; }
		/// <summary>
		/// Link record between the pediatrician contact and address; stays null unless assigned.
		/// </summary>
		public ContactToContactAddressAssociation PediatricianContactToContactAddressAddressAssociation { get; set; }

		public ContactType Audiologist { get; set; }
		public Contact AudiologistContact { get; set; }
		public ContactAddress AudiologistAddress { get; set; }
		public ContactToContactAddressAssociation AudiologistContactToContactAddressAddressAssociation { get; set; }

		// patient comments

		public IEnumerable<FreeTextComment> PatientFreeTextComments { get; set; }
		public IEnumerable<PredefinedCommentAssociation> PatientPredefinedCommentAssociations { get; set; }

		// tests

		public IEnumerable<AudiologyTestInformation> Tests { get; set; }

		// test comments and tags	

		public IEnumerable<FreeTextComment> TestFreeTextComments { get; set; }
		public IEnumerable<PredefinedCommentAssociation> TestPredefinedCommentAssociations { get; set; }
		public IEnumerable<PredefinedTagAssociation> TestPredefinedTagAssociations { get; set; }

		// max modification date

		public DateTime MaxLastPatientModificationDate { get; set; }
		/// <summary>
		/// Maps a Guid to a DateTime. The constructor creates it empty, so entries can be added
		/// without a null check.
		/// </summary>
		public Dictionary<Guid, DateTime> MaxLastTestsModificationDateDictionary { get; set; }

		public DtoExportPatientData()
		{
			MaxLastTestsModificationDateDictionary = new Dictionary<Guid, DateTime>();
		}
	}
}

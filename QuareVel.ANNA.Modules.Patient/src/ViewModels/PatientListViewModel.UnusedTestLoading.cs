/*
 * Turns a patient's tests into transport records and builds the test-list item models from loaded
 * overview data. SerializeTest turns a chosen item into one or more AudiologyTestInformation
 * records, adding the items that share its sequence or binaural group from
 * CurrentPatient.PatientTests. CommentsByTests then keeps only the comments whose ReferenceId
 * matches one of those records. LoadCurrentPatientTestsUi resolves services from a named lifetime
 * scope and loads the patient's overviews. It fetches all comment and tag authors in one user
 * query, then maps each overview, with its comments and tags, into a PatientTestListViewItemModel,
 * looking up predefined texts in the class's _predefinedCommentList and _predefinedTagList fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.Services.Contracts.AudiologyTestManagement;
using QuareVel.ANNA.Dto.AudiologyTestManagement.Results;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TagManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.ANNA.Modules.Patient.ViewModels
{
	public partial class PatientListViewModel : ViewModelBase, IPatientListViewModel, IProvideAsyncViewModelInitialization, IProvidePrepareLogoff, IDisposable
	{
		
		#region additional methods
        
		/// <summary>
		/// The returned array always starts with the record for testItemModel. The sequence case is
		/// checked first and returns only if it finds partners. With no partners it falls through
		/// to the binaural case, so a test flagged both ways can still be paired by GroupId.
		/// </summary>
		private AudiologyTestInformation[] SerializeTest(PatientTestListViewItemModel testItemModel, bool isSequenceTest, bool isBinauralTest)
        {
	        // A missing TestId gets a fresh Guid, so two calls for the same unsaved item give
	        // different TestDetailIds. Duration is cut to whole milliseconds, e.g. 1.5 s gives
	        // 1500 and 0.9999 ms gives 0.
	        AudiologyTestInformation SingleTest(PatientTestListViewItemModel testItemModel)
	        {
		        return new AudiologyTestInformation()
		        {
			        TestDetailId = testItemModel.TestId ?? Guid.NewGuid(),
			        TestType = (short)testItemModel.TestType,
			        TestName = testItemModel.PresetName,
			        TestDate = testItemModel.TimeStamp,
			        Duration = (int)testItemModel.Duration.TotalMilliseconds,
			        ETestObject = testItemModel.Ear,
			        ELeftEarTestResult = testItemModel.LeftEarTestResult,
			        ERightEarTestResult = testItemModel.RightEarTestResult,
			        SequenceGroupId = testItemModel.SequenceId,
			        InstrumentId = testItemModel.InstrumentId,
			        UserName = testItemModel.ExaminerName,
			        TestRawData = testItemModel.TestRawData,
			        TestTypeSignature = testItemModel.TestTypeSignature, 
			        TestRawDataSerializerId = testItemModel.TestRawDataSerializerId,
		        };
	        }
	        
            if (isSequenceTest)
            {
	            // Partners must be other items marked HandleAsSingleTest whose SequenceId is
	            // non-null and equal to this item's. A null SequenceId on the given item therefore
	            // matches nothing.
	            var otherTests = CurrentPatient.PatientTests.Where(t =>
		            t != null && t != testItemModel && t.HandleAsSingleTest && t.SequenceId != null &&
		            t.SequenceId == testItemModel.SequenceId).ToList();

	            // With no partners this branch does not return, so control reaches the binaural
	            // check below.
	            if (otherTests.Any())
	            {
		            var serializedTests = new List<AudiologyTestInformation>(){SingleTest(testItemModel)};

		            foreach (var otherTest in otherTests)
		            {
			            if (otherTest != null)
			            {
				            // Maps each partner field by field exactly as SingleTest does, so the
				            // records stay comparable. Partners follow the given item in
				            // PatientTests order.
				            serializedTests.Add(new()
				            {
					            TestDetailId = otherTest.TestId ?? Guid.NewGuid(),
					            TestType = (short)otherTest.TestType,
					            TestName = otherTest.PresetName,
					            TestDate = otherTest.TimeStamp,
					            Duration = (int)otherTest.Duration.TotalMilliseconds,
					            ETestObject = otherTest.Ear,
					            ELeftEarTestResult = otherTest.LeftEarTestResult,
					            ERightEarTestResult = otherTest.RightEarTestResult,
					            SequenceGroupId = otherTest.SequenceId,
					            InstrumentId = otherTest.InstrumentId,
					            UserName = otherTest.ExaminerName,
					            TestRawData = otherTest.TestRawData,
					            TestTypeSignature = otherTest.TestTypeSignature, 
					            TestRawDataSerializerId = otherTest.TestRawDataSerializerId,
				            });
			            }
		            }

		            return serializedTests.ToArray();	
	            }
            }
            if (isBinauralTest)
            {
	            // FirstOrDefault takes only the first matching GroupId partner, so this branch
	            // yields at most two records even if more items share the group.
	            var otherTest = CurrentPatient.PatientTests.FirstOrDefault(t =>
		            t != testItemModel && t?.HandleAsSingleTest == true && t.GroupId != null &&
		            t.GroupId == testItemModel.GroupId);

	            // A binaural flag without a partner in the loaded list degrades to a single record
	            // instead of failing.
	            if (otherTest == null)
	            {
		            return [SingleTest(testItemModel)];   
	            }

	            var serializedTest = new AudiologyTestInformation
	            {
		            TestDetailId = otherTest.TestId ?? Guid.NewGuid(),
		            TestType = (short)otherTest.TestType,
		            TestName = otherTest.PresetName,
		            TestDate = otherTest.TimeStamp,
		            Duration = (int)otherTest.Duration.TotalMilliseconds,
		            ETestObject = otherTest.Ear,
		            ELeftEarTestResult = otherTest.LeftEarTestResult,
		            ERightEarTestResult = otherTest.RightEarTestResult,
		            SequenceGroupId = otherTest.SequenceId,
		            InstrumentId = otherTest.InstrumentId,
		            UserName = otherTest.ExaminerName,
		            TestRawData = otherTest.TestRawData,
		            TestTypeSignature = otherTest.TestTypeSignature, 
		            TestRawDataSerializerId = otherTest.TestRawDataSerializerId,
	            };
	            
	            return [SingleTest(testItemModel), serializedTest];   
            }
            
            // Reached when neither flag is set, or when the flags were set but no partner was
            // found.
            return [SingleTest(testItemModel)];   
        }
        #endregion
		#region additional methods
        
		/// <summary>
		/// Keeps a comment when its ReferenceId equals the TestDetailId of any non-null test. For
		/// example, tests with ids A and B keep comments on A or B and drop one on C, and an empty
		/// tests array keeps nothing. Both results are deferred Where queries. They read tests only
		/// when enumerated and re-run the id projection for every comment each time they are
		/// enumerated.
		/// </summary>
		private (IEnumerable<FreeTextComment> filteredFreeTextComments, IEnumerable<PredefinedCommentAssociation> filteredPredefinedCommentAssociations) CommentsByTests(
            IEnumerable<FreeTextComment> freeTextComments,
            IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations,
            AudiologyTestInformation[] tests)
        {
            var filteredFreeTextComments =
                freeTextComments.Where(ftc => tests.Where(t => t != null)
                    .Select(t => t.TestDetailId)
                    .Contains(ftc.ReferenceId));
            var filteredPredefinedCommentAssociations =
                predefinedCommentAssociations.Where(pca => tests.Where(t => t != null)
                    .Select(t => t.TestDetailId)
                    .Contains(pca.ReferenceId));

            // The target-typed new builds the named tuple from the two deferred sequences without
            // enumerating them.
            return new(filteredFreeTextComments, filteredPredefinedCommentAssociations);
        }
        #endregion
		
		#region PatientTestsLoad
        /// <summary>
        /// Builds the list rows for one patient. Every service comes from a lifetime scope that is
        /// disposed when the try block ends. The final ToList runs the outer mapping before that
        /// disposal.
        /// </summary>
        private List<PatientTestListViewItemModel>? LoadCurrentPatientTestsUi(Guid? patientId)
        {
            // Only cancellation is turned into an empty list here; any other exception reaches the
            // caller.
            try
            {
                using ITypeResolverService lifetimeScope =
                    _lifetimeScopeService.CreateLifetimeScope("CurrentPatientTestLoad");
	            var loadAudiologyTestInformationService =
		            lifetimeScope.Resolve<ILoadAudiologyTestInformationOverviewService>();
	            
                // patientId must have a value: reading Value on an empty Nullable throws
                // InvalidOperationException, which the catch below does not handle.
                List<DtoAudiologyTestOverview> dtoTests = loadAudiologyTestInformationService.GetById(patientId.Value).ToList();

                // This collects the distinct authors of free-text comments, predefined comments
                // and tags, which all look their author up in the same user list.
                List<Guid> userAssociation = dtoTests
	                .SelectMany(dto => dto.FreeTextComments)
	                .Where(x => x != null)
	                .Select(x => x.NameOfEmployee)
	                .Concat(dtoTests
		                .Where(dto => dto?.PredefinedCommentAssociations != null)
		                .SelectMany(dto => dto.PredefinedCommentAssociations)
		                .Where(x => x != null)
		                .Select(x => x.NameOfEmployee))
	                .Concat(dtoTests
		                .Where(dto => dto?.PredefinedTagAssociations != null)
		                .SelectMany(dto => dto.PredefinedTagAssociations)
		                .Where(x => x != null)
		                .Select(x => x.NameOfEmployee))
	                .Concat(dtoTests
		                .Where(dto => dto?.FreeTags != null)
		                .SelectMany(dto => dto.FreeTags)
		                .Where(x => x != null)
		                .Select(x => x.NameOfEmployee))
	                .Distinct()
	                .ToList();
                

                
                // Starts empty so that when there are no authors, or the user load fails, each
                // author lookup below finds no user instead of throwing.
                IEnumerable<User> commentUsers = Array.Empty<User>();
                // Skips the user query entirely when no comment or tag has an author id.
                if (userAssociation.Any())
                {
	                var loadUserListService = lifetimeScope.Resolve<ILoadUserListService>();
	                var users = loadUserListService.LoadByIds(userAssociation);
	                
	                // A failed load is not an error here; authors then just resolve to no user.
	                if (users.IsOperationSuccessful)
	                {
		                commentUsers = users.Entities;
	                }
                }

                // Ids are not made distinct. They only serve as a filter on the cached comment
                // list, so duplicates change nothing.
                List<Guid> predefinedCommentIds = dtoTests
	                .Where(dto => dto?.PredefinedCommentAssociations != null)
	                .SelectMany(dto => dto.PredefinedCommentAssociations
		                .Where(p => p != null)
		                .Select(p => p.PredefinedCommentId))
	                .ToList();

                IEnumerable<DtoPredefinedCommentTranslations> predefinedCommentList = Array.Empty<DtoPredefinedCommentTranslations>();
                if (predefinedCommentIds.Any())
                {
	                // If _predefinedCommentList is null, the null-conditional makes
	                // predefinedCommentList null. The mapping's ?.FirstOrDefault and ?.Translation
	                // then give a null text instead of throwing.
	                predefinedCommentList = _predefinedCommentList?.Where(p => predefinedCommentIds.Contains(p.PredefinedComment.Id));
                }

                // PredefinedTagId can be null, and the tag mapping later skips associations
                // without one. Distinct keeps the Contains filter short when many tests share a
                // tag.
                List<Guid> predefinedTagIds = dtoTests
	                .Where(dto => dto?.PredefinedTagAssociations != null)
	                .SelectMany(dto => dto.PredefinedTagAssociations
		                .Where(x => x != null)
		                .Select(x => x.PredefinedTagId))
	                .Distinct()
	                .ToList();
                
                IEnumerable<PredefinedTag> predefinedTagList = Array.Empty<PredefinedTag>();
                if (predefinedTagIds.Any())
                {
	                // Like the comment filter this is deferred and may become null. The mapping
	                // coalesces it back to an empty array before each lookup.
	                predefinedTagList = _predefinedTagList
		                ?.Where(p => predefinedTagIds.Contains(p.ReferenceId));
                }
	          
                // Resolved once and reused for every comment and tag author in the mapping below.
                var extractUserInformationService = lifetimeScope.Resolve<IExtractUserInformationService>();

                // Free-text comments, predefined comments and tags pass their paired boolean flags
                // as true. Predefined comments always pass true for IncludeInTest, and their text
                // is the cached Translation. Predefined tags whose id is not in the cache show
                // "Unknown Tag" with Guid.Empty. Free tags carry their own NameText and
                // ReferenceId. A missing time format becomes an empty string.
                // LimitedToUnsuccessful and IsSelected are read from this view model, so every row
                // gets the same values.
                List<PatientTestListViewItemModel> patientTests = dtoTests
	                .Where(t => t != null)
	                .Select(t =>
		                new PatientTestListViewItemModel(t.PatientName, t.PatientId, t.PatientInfo, t.TestId,
			                t.TestType,
			                t.TestTime, t.Duration, t.TestObject,
			                t.SequenceId, t.SequenceNumber, t.SequenceResultsAreValid, t.PresetId,
			                t.PresetName, t.FunctionalGainResult, t.LeftEarTestResult,
			                t.RightEarTestResult,
			                t.Complaint, t.Diagnosis, t.Anamnesis, t.UserName,
			                t.TestEnvironment, t.TestLocation,
			                t.FreeTextComments.Select(ftc =>
				                new PatientTestCommentListItemModel(ftc.IsPinned, true,
					                extractUserInformationService.ExtractUserName(commentUsers
						                .FirstOrDefault(u => u.ReferenceId == ftc.NameOfEmployee)),
																			true,
					                ftc.CommentText, true,
					                _timeFormatService
						                .GetRepresentativeTimeFormatForDateTimeString(ftc.ModificationTime) ??
					                string.Empty, true,
					                ftc.IncludeInReport, true,
					                ftc.IncludeInTest, true,
					                ftc.ReferenceId, ftc.ReferenceType, ftc.Id,
					                ftc.NameOfEmployee)),
			                t.PredefinedCommentAssociations.Select(p =>
				                new PatientTestCommentListItemModel(p.IsPinned, true,
					                extractUserInformationService.ExtractUserName(commentUsers
						                .FirstOrDefault(u => u.ReferenceId == p.NameOfEmployee)),
																			true,
					                (predefinedCommentList
						                 ?.FirstOrDefault(pc => pc.PredefinedComment?.Id == p.PredefinedCommentId))
					                ?.Translation,
																			true,
					                _timeFormatService
						                .GetRepresentativeTimeFormatForDateTimeString(p.ModificationTime) ??
					                string.Empty, true,
					                p.IncludeInReport, true,
					                true, true,
					                p.ReferenceId, p.ReferenceType, p.Id,
					                
                                    p.NameOfEmployee)),
				                t.Is4FAssessable, true,
				                t.Is6FAssessable, true,
				                t.Is8FAssessable, true,
				                t.RpPresent,
				                t.RspPresent,
				                LimitedToUnsuccessful,
				                IsSelected, t.InstrumentId, t.InstrumentName,
				                t.TestTypeSignature,
				                t.PerformanceScreeningTest, t.AutomaticCalibrationDate, t.TestRawData, t.TestRawDataSerializerId,
				                t.PredefinedTagAssociations
					                .Where(x => x.PredefinedTagId != null)
					                .Select(x => new PatientTestTagListItemModel(x, true,
						                (predefinedTagList ?? Array.Empty<PredefinedTag>()).FirstOrDefault(p =>
							                p.ReferenceId == x.PredefinedTagId)?.NameText ??
						                "Unknown Tag", true,
						                (predefinedTagList ?? Array.Empty<PredefinedTag>()).FirstOrDefault(p =>
							                p.ReferenceId == x.PredefinedTagId)?.ReferenceId ?? Guid.Empty, true,
						                extractUserInformationService
							                .ExtractUserName(
								                commentUsers.FirstOrDefault(u => u.ReferenceId == x.NameOfEmployee)),
						                true,
						                _timeFormatService
							                .GetRepresentativeTimeFormatForDateTimeString(x.ModificationTime) ??
						                string.Empty, true,
						                x.InTest, true, 
						                x.IsPinned, true,
						                x.Id, true,
						                x.ReferenceId, true,
						                x.ReferenceType, true,
						                x.NameOfEmployee))
				                    .ToList(),
				                t.FreeTags
					                .Select(x => new PatientTestTagListItemModel(x, false,
						                x.NameText, true,
						                x.ReferenceId, true,
						                extractUserInformationService
							                .ExtractUserName(
								                commentUsers.FirstOrDefault(u => u.ReferenceId == x.NameOfEmployee)),
						                true,
						                _timeFormatService
							                .GetRepresentativeTimeFormatForDateTimeString(x.ModificationTime) ??
						                string.Empty, true,
						                x.InTest, true, 
						                x.IsPinned, true,
						                x.Id, true,
						                x.ReferenceId, true,
						                x.ReferenceType, true,
						                x.NameOfEmployee))
				                    .ToList()
			                ))
	                .ToList();
                // The rows keep the order of the overviews returned by the service, minus null
                // entries.
                return patientTests;
            }
            catch (OperationCanceledException)
            {
                // A cancelled load yields an empty, non-null list, which the caller cannot tell
                // apart from a patient without tests.
                return new List<PatientTestListViewItemModel>();
            }
        }
        #endregion
    }
}

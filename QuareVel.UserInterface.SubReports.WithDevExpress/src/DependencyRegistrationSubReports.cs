/*
 * Fills a type registration service with the DevExpress sub-reports and their view models so they
 * can later be resolved by concrete type. The calls fall into groups: common test information and
 * side-by-side headers, patient and test comments, page footers, and patient demographics. Each
 * call uses one type as both service and implementation.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.SubReports.WithDevExpress.AudiologyTests.Common;
using QuareVel.UserInterface.SubReports.WithDevExpress.AudiologyTests.SideBySideHeader;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PatientComments;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.TestComments;
using QuareVel.UserInterface.SubReports.WithDevExpress.Footer;
using QuareVel.UserInterface.SubReports.WithDevExpress.Patients;

namespace QuareVel.UserInterface.SubReports.WithDevExpress;

/// <summary>
/// Registers the sub reports and their view models, each as its own concrete type with a
/// per-dependency lifetime, so every report resolved gets a new instance with its own view model.
/// </summary>
public static class DependencyRegistrationSubReports
{
    /// <summary>
    /// Registers only and resolves nothing, so it must run against the service before any of these
    /// reports are requested.
    /// </summary>
    public static void RegisterSubReports(ITypeRegistrationService typeRegistrationService)
    {
        // A null service throws before the first registration, so no partial set of registrations
        // is left behind.
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // One view model registration serves both paper formats, while the A4 and Letter reports
        // are separate types that each need their own registration.
        typeRegistrationService.TryRegisterTypeAsPerDependency<CommonTestInformationViewModel, CommonTestInformationViewModel>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<CommonTestInformationSubReportA4, CommonTestInformationSubReportA4>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<CommonTestInformationSubReportLetter, CommonTestInformationSubReportLetter>();
        // The side-by-side page headers come in A4 and Letter variants, and no view model is
        // registered for them in this method.
        typeRegistrationService.TryRegisterTypeAsPerDependency<SideBySidePageHeaderSubReportA4, SideBySidePageHeaderSubReportA4>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<SideBySidePageHeaderSubReportLetter, SideBySidePageHeaderSubReportLetter>();

        // The patient comment sub-report has a single type with no paper-format variants.
        typeRegistrationService.TryRegisterTypeAsPerDependency<PatientCommentSubReport, PatientCommentSubReport>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<PrintPreviewCommentReportViewModel, PrintPreviewCommentReportViewModel>();
        // The base print preview comment report and its A4 and Letter subclasses are all listed,
        // because registering by concrete type does not make a derived type resolvable through its
        // base.
        typeRegistrationService.TryRegisterTypeAsPerDependency<PrintPreviewCommentReport, PrintPreviewCommentReport>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<PrintPreviewCommentReportA4, PrintPreviewCommentReportA4>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<PrintPreviewCommentReportLetter, PrintPreviewCommentReportLetter>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<TestCommentSubReportViewModel, TestCommentSubReportViewModel>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<TestCommentSubReport, TestCommentSubReport>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<TestCommentSubReportA4, TestCommentSubReportA4>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<TestCommentSubReportLetter, TestCommentSubReportLetter>();
        // The photo and text parts of a test comment are registered separately from the test
        // comment reports.
        typeRegistrationService.TryRegisterTypeAsPerDependency<TestCommentPhotoSubReport, TestCommentPhotoSubReport>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<TestCommentTextSubReport, TestCommentTextSubReport>();

        typeRegistrationService.TryRegisterTypeAsPerDependency<CommonPageFooterViewModel, CommonPageFooterViewModel>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<CommonPageFooter, CommonPageFooter>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<CommonPageFooterA4, CommonPageFooterA4>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<CommonPageFooterLetter, CommonPageFooterLetter>();

        // Full and condensed demographics, each in A4 and Letter, share this one view model
        // registration.
        typeRegistrationService.TryRegisterTypeAsPerDependency<PatientDemographicsSubReportViewModel, PatientDemographicsSubReportViewModel>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<PatientDemographicsSubReportA4, PatientDemographicsSubReportA4>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<PatientDemographicsSubReportLetter, PatientDemographicsSubReportLetter>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<PatientDemographicsCondensedSubReportA4, PatientDemographicsCondensedSubReportA4>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<PatientDemographicsCondensedSubReportLetter, PatientDemographicsCondensedSubReportLetter>();
    }
}

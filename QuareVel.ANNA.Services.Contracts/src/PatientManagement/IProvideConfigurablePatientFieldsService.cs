/*
 * Supplies two patient field configuration sets, each keyed by field number and field group and
 * wrapped in a business result: one for local fields, one for tracking fields.
 */
using QuareVel.Dto;
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.ANNA.Services.Contracts.PatientManagement;

public interface IProvideConfigurablePatientFieldsService
{
    DtoBusinessResultEntity<FieldConfigurationSet<PatientFieldNumber, PatientFieldNumberGroup>> GetLocalPatientFields();

    DtoBusinessResultEntity<FieldConfigurationSet<PatientFieldNumber, PatientFieldNumberGroup>> GetTrackingPatientFields();
}

/*
 * Builds the table schema definitions for fourteen entity types and registers each one under its
 * CLR type in the collection exposed by the base class's DatabaseTablesDictionary.Value. The
 * covered types are synchronization, patient, contact, address, association, audiology test,
 * screening, status, risk indicator, comment and tag. Each table comes from an injected,
 * type-specific definition service through a fluent chain: CreateTableUsingPropertyNames names the
 * table, the middle calls set keys, indexes, foreign keys, column lengths, types and nullability,
 * and Get returns the finished definition. The patient, contact and contact address definitions
 * are built first because their results are passed into the later AddForeignKey calls. Initialize
 * guards the whole build with a flag and a lock, so concurrent callers on one instance build and
 * add the tables once.
 */
using System;
using System.Linq.Expressions;
using QuareVel.DatabaseSynchronizationManagement.Model;
using QuareVel.PatientManagement.Model;
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.RiskIndicatorManagement.Model;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.CommentManagement.Model;
using QuareVel.TagManagement.Model;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.Schemas;

/// <summary>
/// Overrides only Initialize from ProvideSchemaInformationServiceBase. Everything it produces is
/// stored through the inherited DatabaseTablesDictionary, and this class keeps no table references
/// in fields after Initialize returns.
/// </summary>
internal class PatientAndTestsSchemaInformationService : ProvideSchemaInformationServiceBase
{
    /// <summary>
    /// Each field holds one injected schema builder, typed to a single entity. Initialize uses each
    /// field exactly once, to build the table for that entity.
    /// </summary>
    private readonly ICreateDatabaseSchemaDefinitionService<DatabaseSynchronization> _databaseSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<Patient> _patientSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<Contact> _contactSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<PatientContactAssociation> _patientContactAssociationSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<ContactAddress> _contactAddressSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<ContactToContactAddressAssociation> _contactToAddressAssociationSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<PatientRiskIndicator> _patientRiskIndicatorSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<PredefinedCommentAssociation> _predefinedCommentAssociationSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<FreeTextComment> _freeTextCommentSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<PatientScreeningInformation> _patientScreeningInformationSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<PatientStatusInformation> _patientStatusInformationSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<PredefinedTagAssociation> _predefinedTagAssociationSchemaDefinitionService;
    private readonly ICreateDatabaseSchemaDefinitionService<FreeTag> _freeTagSchemaDefinitionService;

    /// <summary>
    /// This builder's table is the only one here whose primary key is not Id or AssociationId. It
    /// also carries a foreign key to the patient table built earlier in the same pass.
    /// </summary>
    private readonly ICreateDatabaseSchemaDefinitionService<AudiologyTestInformation> _audiologyTestInformationSchemaDefinitionService;

    /// <summary>
    /// Becomes true only as the last statement inside the lock, after all fourteen Add calls have
    /// run. A true value therefore means every table definition is already registered. If any
    /// builder call throws first, the flag stays false.
    /// </summary>
    private bool _isInitialized;
    /// <summary>
    /// Private per-instance lock object, used only by Initialize, so no outside code can take the
    /// same lock. Separate instances each build their own set of tables.
    /// </summary>
    private readonly object _isInitializedLocker = new();

    /// <summary>
    /// The parameter order differs slightly from the field order: the contact address builder comes
    /// before the patient contact association builder. Each argument is checked on its own line, so
    /// the first null met in assignment order decides which parameter name the
    /// ArgumentNullException reports.
    /// </summary>
    public PatientAndTestsSchemaInformationService(ICreateDatabaseSchemaDefinitionService<DatabaseSynchronization> databaseSchemaDefinitionService, 
                                                   ICreateDatabaseSchemaDefinitionService<Patient> patientSchemaDefinitionService,
                                                   ICreateDatabaseSchemaDefinitionService<Contact> contactSchemaDefinitionService,
                                                   ICreateDatabaseSchemaDefinitionService<ContactAddress> contactAddressSchemaDefinitionService,
                                                   ICreateDatabaseSchemaDefinitionService<PatientContactAssociation> patientContactAssociationSchemaDefinitionService,
                                                   ICreateDatabaseSchemaDefinitionService<ContactToContactAddressAssociation> contactToAddressAssociationSchemaDefinitionService,
                                                   ICreateDatabaseSchemaDefinitionService<PatientRiskIndicator> patientRiskIndicatorSchemaDefinitionService,
                                                   ICreateDatabaseSchemaDefinitionService<PredefinedCommentAssociation> predefinedCommentAssociationSchemaDefinitionService,
                                                   ICreateDatabaseSchemaDefinitionService<FreeTextComment> freeTextCommentSchemaDefinitionService,
                                                   ICreateDatabaseSchemaDefinitionService<PatientScreeningInformation> patientScreeningInformationSchemaDefinitionService,
                                                   ICreateDatabaseSchemaDefinitionService<PatientStatusInformation> patientStatusInformationSchemaDefinitionService,
                                                   ICreateDatabaseSchemaDefinitionService<PredefinedTagAssociation> predefinedTagAssociationSchemaDefinitionService,
                                                   ICreateDatabaseSchemaDefinitionService<FreeTag> freeTagSchemaDefinitionService,
                                                   ICreateDatabaseSchemaDefinitionService<AudiologyTestInformation> audiologyTestInformationSchemaDefinitionService)
    {
        _databaseSchemaDefinitionService = databaseSchemaDefinitionService ?? throw new ArgumentNullException(nameof(databaseSchemaDefinitionService));
        _patientSchemaDefinitionService = patientSchemaDefinitionService ?? throw new ArgumentNullException(nameof(patientSchemaDefinitionService));
        _contactSchemaDefinitionService = contactSchemaDefinitionService ?? throw new ArgumentNullException(nameof(contactSchemaDefinitionService));
        _contactAddressSchemaDefinitionService = contactAddressSchemaDefinitionService ?? throw new ArgumentNullException(nameof(contactAddressSchemaDefinitionService));
        _patientContactAssociationSchemaDefinitionService = patientContactAssociationSchemaDefinitionService ?? throw new ArgumentNullException(nameof(patientContactAssociationSchemaDefinitionService));
        _contactToAddressAssociationSchemaDefinitionService = contactToAddressAssociationSchemaDefinitionService ?? throw new ArgumentNullException(nameof(contactToAddressAssociationSchemaDefinitionService));
        _patientRiskIndicatorSchemaDefinitionService = patientRiskIndicatorSchemaDefinitionService ?? throw new ArgumentNullException(nameof(patientRiskIndicatorSchemaDefinitionService));
        _predefinedCommentAssociationSchemaDefinitionService = predefinedCommentAssociationSchemaDefinitionService ?? throw new ArgumentNullException(nameof(predefinedCommentAssociationSchemaDefinitionService));
        _freeTextCommentSchemaDefinitionService = freeTextCommentSchemaDefinitionService ?? throw new ArgumentNullException(nameof(freeTextCommentSchemaDefinitionService));
        _patientScreeningInformationSchemaDefinitionService = patientScreeningInformationSchemaDefinitionService ?? throw new ArgumentNullException(nameof(patientScreeningInformationSchemaDefinitionService));
        _patientStatusInformationSchemaDefinitionService = patientStatusInformationSchemaDefinitionService ?? throw new ArgumentNullException(nameof(patientStatusInformationSchemaDefinitionService));
        _predefinedTagAssociationSchemaDefinitionService = predefinedTagAssociationSchemaDefinitionService ?? throw new ArgumentNullException(nameof(predefinedTagAssociationSchemaDefinitionService));
        _freeTagSchemaDefinitionService = freeTagSchemaDefinitionService ?? throw new ArgumentNullException(nameof(freeTagSchemaDefinitionService));
        _audiologyTestInformationSchemaDefinitionService = audiologyTestInformationSchemaDefinitionService ?? throw new ArgumentNullException(nameof(audiologyTestInformationSchemaDefinitionService));
    }

    /// <summary>
    /// Builds all table definitions at most once per instance. It uses double-checked locking
    /// around the flag, and within the locked block it follows a dependency order in which
    /// referenced tables are built before the tables whose foreign keys point at them.
    /// </summary>
    protected override void Initialize()
    {
        // This fast path skips the lock entirely once the tables exist, so repeated calls after
        // the first cost only a field read.
        if (_isInitialized)
        {
            return;
        }

        lock (_isInitializedLocker)
        {
            // Second check inside the lock: a thread that waited here while another thread
            // finished building returns without adding the same type keys a second time.
            if (_isInitialized)
            {
                return;
            }

            // The synchronization table takes its name from the type and a single-column primary
            // key on Id, with no index or column overrides. Its columns are whatever
            // CreateTableUsingPropertyNames derives from the properties.
            var databaseSynchronizationTable = _databaseSchemaDefinitionService
                                               .CreateTableUsingPropertyNames(nameof(DatabaseSynchronization))
                                               .SetPrimaryKey("PK_DatabaseSynchronization", x => x.Id)
                                               .Get();
            // Entries are keyed by the entity's CLR type rather than by table name, so later
            // lookups go by typeof(entity).
            DatabaseTablesDictionary.Value.Add(typeof(DatabaseSynchronization), databaseSynchronizationTable);

            // The patient table gets two indexes, on PatientRecordNumber and ExportXmlDate, both
            // passed false as the third argument. Most text columns are capped at 255, but
            // BirthOrder is capped at length 1.
            var patientTable = _patientSchemaDefinitionService
                               .CreateTableUsingPropertyNames(nameof(Patient))
                               .SetPrimaryKey("PK_Patient", x => x.Id)
                               .AddIndex("IX_Patient_PatientRecordNumber", x => x.PatientRecordNumber, false)
                               .AddIndex("IX_Patient_ExportXmlDate", x => x.ExportXmlDate, false)
                               .MapColumnDataLength(p => p.PatientRecordNumber, 255)
                               .MapColumnDataLength(p => p.Audiologist, 255)
                               .MapColumnDataLength(p => p.Physician, 255)
                               .MapColumnDataLength(p => p.Medication, 255)
                               .MapColumnDataLength(p => p.HospitalId, 255)
                               .MapColumnDataLength(p => p.BirthOrder, 1)
                               .MapColumnDataLength(p => p.ReferralFrom, 255)
                               .MapColumnDataLength(p => p.ReferralTo, 255)
                               .MapColumnDataLength(p => p.ReferralPhone, 255)
                               .Get();
            // The local patientTable is reused below as the target of foreign keys from the
            // patient contact association table and the audiology test table. Moving this block
            // after those would leave them without a built definition to reference.
            DatabaseTablesDictionary.Value.Add(typeof(Patient), patientTable);

            // Gender's column type is set to Int explicitly instead of being left to the
            // property-derived default. LanguageCode and NationalityCode are limited to 10
            // characters, and every other mapped text column is limited to 255. Surname and
            // DateOfBirth are indexed with false as the third argument.
            var contactTable = _contactSchemaDefinitionService
                               .CreateTableUsingPropertyNames(nameof(Contact))
                               .SetPrimaryKey("PK_Contact", x => x.Id)
                               .AddIndex("IX_Contact_Surname", x => x.Surname, false)
                               .AddIndex("IX_Contact_DateOfBirth", x => x.DateOfBirth, false)
                               .MapColumnDataType(x => x.Gender, DatabaseColumnType.Int)
                               .MapColumnDataLength(x => x.Title, 255)
                               .MapColumnDataLength(x => x.Forename1, 255)
                               .MapColumnDataLength(x => x.Forename2, 255)
                               .MapColumnDataLength(x => x.Surname, 255)
                               .MapColumnDataLength(x => x.MaidenName, 255)
                               .MapColumnDataLength(x => x.AlsoKnownAs, 255)
                               .MapColumnDataLength(x => x.Initial, 255)
                               .MapColumnDataLength(x => x.LanguageCode, 10)
                               .MapColumnDataLength(x => x.BirthLocation, 255)
                               .MapColumnDataLength(x => x.NationalityCode, 10)
                               .MapColumnDataLength(x => x.SocialSecurityNumber, 255)
                               .MapColumnDataLength(x => x.EMail1, 255)
                               .MapColumnDataLength(x => x.EMail2, 255)
                               .MapColumnDataLength(x => x.Freetext1, 255)
                               .MapColumnDataLength(x => x.Freetext2, 255)
                               .MapColumnDataLength(x => x.Freetext3, 255)
                               .MapColumnDataLength(x => x.Freetext4, 255)
                               .MapColumnDataLength(x => x.Freetext5, 255)
                               .MapColumnDataLength(x => x.Freetext6, 255)
                               .MapColumnDataLength(x => x.Freetext7, 255)
                               .MapColumnDataLength(x => x.Freetext8, 255)
                               .MapColumnDataLength(x => x.Freetext9, 255)
                               .MapColumnDataLength(x => x.Freetext10, 255)
                               .MapColumnDataLength(x => x.Height, 255)
                               .MapColumnDataLength(x => x.Weight, 255)
                               .MapColumnDataLength(x => x.Organisation, 255)
                               .MapColumnDataLength(x => x.ExternalIdentifier, 255)
                               .Get();
            // The contactTable local is the foreign key target for both association tables that
            // follow.
            DatabaseTablesDictionary.Value.Add(typeof(Contact), contactTable);

            // Every address field is capped at 255 except Comment, which allows 4000. Email is
            // both indexed and length-mapped. The result is the foreign key target for the
            // contact-to-address association.
            var contactAddressTable = _contactAddressSchemaDefinitionService
                                      .CreateTableUsingPropertyNames(nameof(ContactAddress))
                                      .SetPrimaryKey("PK_ContactAddress", x => x.Id)
                                      .AddIndex("IX_ContactAddress_Email", x => x.Email, false)
                                      .MapColumnDataLength(x => x.Address1, 255)
                                      .MapColumnDataLength(x => x.Address2, 255)
                                      .MapColumnDataLength(x => x.City, 255)
                                      .MapColumnDataLength(x => x.Zip, 255)
                                      .MapColumnDataLength(x => x.State, 255)
                                      .MapColumnDataLength(x => x.Country, 255)
                                      .MapColumnDataLength(x => x.Phone, 255)
                                      .MapColumnDataLength(x => x.CellPhone, 255)
                                      .MapColumnDataLength(x => x.Fax, 255)
                                      .MapColumnDataLength(x => x.Email, 255)
                                      .MapColumnDataLength(x => x.Comment, 4000)
                                      .Get();
            DatabaseTablesDictionary.Value.Add(typeof(ContactAddress), contactAddressTable);

            // The primary key spans PatientId, ContactId and RelationToPatient. The same patient
            // and contact pair can therefore appear in several rows as long as the relation
            // differs: for example, (patient 5, contact 9, relation A) and (patient 5, contact 9,
            // relation B) coexist, but a second (5, 9, A) collides. Both ID columns are indexed
            // and tied by foreign keys to Id in the patient and contact tables, and Modified is
            // required.
            var patientContactAssociationTable = _patientContactAssociationSchemaDefinitionService
                                                 .CreateTableUsingPropertyNames(nameof(PatientContactAssociation))
                                                 .SetCombinedPrimaryKey("PK_PatientContactAssociation", new Expression<Func<PatientContactAssociation, object>>[] { x => x.PatientId, x => x.ContactId, x => x.RelationToPatient })
                                                 .AddIndex("IX_PatientContactAssociation_PatientId", x => x.PatientId, false)
                                                 .AddIndex("IX_PatientContactAssociation_ContactId", x => x.ContactId, false)
                                                 .AddForeignKey<Patient>("FK_PatientContactAssociation_Patient", x => x.PatientId, patientTable, p => p.Id)
                                                 .AddForeignKey<Contact>("FK_PatientContactAssociation_Contact", x => x.ContactId, contactTable, c => c.Id)
                                                 .MapColumnIsRequired(x => x.Modified, true)
                                                 .Get();
            DatabaseTablesDictionary.Value.Add(typeof(PatientContactAssociation), patientContactAssociationTable);

            // The key is made of ContactId, ContactAddressId and AddressType. One contact can link
            // to the same address under several address types, but only once per type. Foreign
            // keys point at the contact and contact address definitions built above, and Modified
            // is required.
            var contactToAddressAssociationTable = _contactToAddressAssociationSchemaDefinitionService
                                                   .CreateTableUsingPropertyNames(nameof(ContactToContactAddressAssociation))
                                                   .SetCombinedPrimaryKey("PK_ContactToContactAddressAssociation", new Expression<Func<ContactToContactAddressAssociation, object>>[] { x => x.ContactId, x => x.ContactAddressId, x => x.AddressType })
                                                   .AddForeignKey<Contact>("FK_ContactAddressAssociation2Contact", x => x.ContactId, contactTable, c => c.Id)
                                                   .AddForeignKey<ContactAddress>("FK_ContactAddressAssociation2ContactAddress", x => x.ContactAddressId, contactAddressTable, a => a.Id)
                                                   .MapColumnIsRequired(x => x.Modified, true)
                                                   .Get();
            DatabaseTablesDictionary.Value.Add(typeof(ContactToContactAddressAssociation), contactToAddressAssociationTable);

            // Keyed by TestDetailId, with PatientId both required and a foreign key to patient Id,
            // so every test row belongs to an existing patient. TestObject and TestRawData are
            // nullable, and TestRawData's length is set to int.MaxValue (2147483647). Unlike the
            // other tables, it is indexed on both PatientId and ExportXmlDate.
            var audiologyTestInformationTable = _audiologyTestInformationSchemaDefinitionService
                                                .CreateTableUsingPropertyNames(nameof(AudiologyTestInformation))
                                                .SetPrimaryKey("PK_AudiologyTestInformation", x => x.TestDetailId)
                                                .AddForeignKey<Patient>("FK_AudiologyTestInformation_Patient", x => x.PatientId, patientTable, p => p.Id)
                                                .AddIndex("IX_AudiologyTestInformation_PatientId", x => x.PatientId, false)
                                                .AddIndex("IX_AudiologyTestInformation_ExportXmlDate", x => x.ExportXmlDate, false)
                                                .MapColumnIsRequired(x => x.PatientId, true)
                                                .MapColumnIsRequired(x => x.TestObject, false)
                                                .MapColumnIsRequired(x => x.TestRawData, false)
                                                .MapColumnIsRequired(x => x.Modified, true)
                                                .MapColumnDataLength(x => x.TestName, 255)
                                                .MapColumnDataLength(x => x.UserName, 255)
                                                .MapColumnDataLength(x => x.DataOrigin, 255)
                                                .MapColumnDataLength(x => x.TestRawData, int.MaxValue)
                                                .Get();
            // Registered after the patient table, which it depends on. The tables that follow it
            // have no foreign keys, so their relative order does not affect one another.
            DatabaseTablesDictionary.Value.Add(typeof(AudiologyTestInformation), audiologyTestInformationTable);

            // Only nullability is mapped here: WorkListRemovalReason and Modified are both
            // optional. In contrast, the two association tables above mark Modified as required.
            var patientScreeningInformationTable = _patientScreeningInformationSchemaDefinitionService
                                                   .CreateTableUsingPropertyNames(nameof(PatientScreeningInformation))
                                                   .SetPrimaryKey("PK_PatientScreeningInformation", x => x.Id)
                                                   .MapColumnIsRequired(x => x.WorkListRemovalReason, false)
                                                   .MapColumnIsRequired(x => x.Modified, false)
                                                   .Get();
            DatabaseTablesDictionary.Value.Add(typeof(PatientScreeningInformation), patientScreeningInformationTable);

            // PatientId is nullable here and, unlike in the audiology test table, has no foreign
            // key to the patient table. TestReferences is both optional and capped at 2048
            // characters, while the other mapped text columns are capped at 255.
            var patientStatusInformationTable = _patientStatusInformationSchemaDefinitionService
                                                .CreateTableUsingPropertyNames(nameof(PatientStatusInformation))
                                                .SetPrimaryKey("PK_PatientStatusInformation", x => x.Id)
                                                .MapColumnIsRequired(x => x.PatientId, false)
                                                .MapColumnIsRequired(x => x.TestReferences, false)
                                                .MapColumnDataLength(x => x.RoleName, 255)
                                                .MapColumnDataLength(x => x.IcdCodeLeftEar, 255)
                                                .MapColumnDataLength(x => x.IcdCodeRightEar, 255)
                                                .MapColumnDataLength(x => x.Comment, 255)
                                                .MapColumnDataLength(x => x.UserName, 255)
                                                .MapColumnDataLength(x => x.TestReferences, 2048)
                                                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(PatientStatusInformation), patientStatusInformationTable);

            // The table name is the literal "PatientRiskIndicators" rather than nameof of the
            // type, so it differs from the singular type name. The key is given as an anonymous
            // object of PatientId and RiskIndicatorId through SetPrimaryKey, whereas the
            // association tables above use SetCombinedPrimaryKey with an expression array.
            var patientRiskIndicatorsTable = _patientRiskIndicatorSchemaDefinitionService
                                             .CreateTableUsingPropertyNames("PatientRiskIndicators")
                                             .SetPrimaryKey("PK_PatientRiskIndicator", r => new { r.PatientId, r.RiskIndicatorId })
                                             .Get();
            // Registered under typeof(PatientRiskIndicator) despite the plural table name, so
            // lookups by entity type still find it.
            DatabaseTablesDictionary.Value.Add(typeof(PatientRiskIndicator), patientRiskIndicatorsTable);

            // The primary key is AssociationId rather than Id, and no column lengths or
            // nullability are overridden.
            var predefinedCommentAssociationTable = _predefinedCommentAssociationSchemaDefinitionService
                                                    .CreateTableUsingPropertyNames(nameof(PredefinedCommentAssociation))
                                                    .SetPrimaryKey("PK_PredefinedCommentAssociation", c => c.AssociationId)
                                                    .Get();
            DatabaseTablesDictionary.Value.Add(typeof(PredefinedCommentAssociation), predefinedCommentAssociationTable);

            // Comment Text is limited to 255 characters. PhotoRawData is nullable with a length of
            // int.MaxValue, so a comment row may carry no photo at all.
            var freeTextCommentTable = _freeTextCommentSchemaDefinitionService
                                       .CreateTableUsingPropertyNames(nameof(FreeTextComment))
                                       .SetPrimaryKey("PK_FreeTextComment", c => c.Id)
                                       .MapColumnDataLength(ftc => ftc.Text, 255)
                                       .MapColumnIsRequired(ftc => ftc.PhotoRawData, false)
                                       .MapColumnDataLength(ftc => ftc.PhotoRawData, int.MaxValue)
                                       .Get();
            DatabaseTablesDictionary.Value.Add(typeof(FreeTextComment), freeTextCommentTable);

            // Description allows 4000 characters. AdditionalTagData is nullable with a length of
            // int.MaxValue, and AdditionalTagDataCheckSum is also nullable, so a tag can exist
            // without any additional data or checksum.
            var predefinedTagAssociationTable = _predefinedTagAssociationSchemaDefinitionService
                                                .CreateTableUsingPropertyNames(nameof(PredefinedTagAssociation))
                                                .SetPrimaryKey("PK_PredefinedTagAssociation", x => x.Id)
                                                .MapColumnDataLength(pta => pta.Description, 4000)
                                                .MapColumnIsRequired(pta => pta.AdditionalTagData, false)
                                                .MapColumnDataLength(pta => pta.AdditionalTagData, int.MaxValue)
                                                .MapColumnIsRequired(pta => pta.AdditionalTagDataCheckSum, false)
                                                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(PredefinedTagAssociation), predefinedTagAssociationTable);

            // Uses the same column rules as the predefined tag association table: 4000-character
            // Description, plus optional AdditionalTagData and checksum, with the data length set
            // to int.MaxValue. Changing one of these two tables alone would make the two tag
            // tables diverge.
            var freeTagTable = _freeTagSchemaDefinitionService
                               .CreateTableUsingPropertyNames(nameof(FreeTag))
                               .SetPrimaryKey("PK_FreeTag", x => x.Id)
                               .MapColumnDataLength(t => t.Description, 4000)
                               .MapColumnIsRequired(t => t.AdditionalTagData, false)
                               .MapColumnDataLength(t => t.AdditionalTagData, int.MaxValue)
                               .MapColumnIsRequired(t => t.AdditionalTagDataCheckSum, false)
                               .Get();
            DatabaseTablesDictionary.Value.Add(typeof(FreeTag), freeTagTable);

            // Set last and still inside the lock, so no caller passing the unlocked check can see
            // true while tables are still being added.
            _isInitialized = true;
        }
    }
}

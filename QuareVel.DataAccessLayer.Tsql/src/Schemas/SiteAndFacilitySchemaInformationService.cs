/*
 * Builds four related table definitions and registers each in the base dictionary under its entity
 * type: LocationType, Site, Facility and the FacilityLocationTypeAssociation link table. The
 * builders run in dependency order. Facility's foreign key takes the Site table object, and the
 * association's two foreign keys take the Facility and LocationType table objects. Each referenced
 * table is therefore built first and passed in directly. All four are created in one Initialize
 * call, which the base runs on first access.
 */
using System;
using System.Linq.Expressions;
using PATH.Database.Contracts.Services.Schema;
using QuareVel.AuditTrail.DataAccessLayer.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.LocationManagement.Model;
using QuareVel.SiteManagement.Model;
namespace QuareVel.DataAccessLayer.Tsql.Schemas;

internal class SiteAndFacilitySchemaInformationService : ProvideSchemaInformationServiceBase
{
    #region Construction

    public SiteAndFacilitySchemaInformationService(
        ICreateDatabaseSchemaDefinitionService<LocationType> locationTypeSchemaDefinitionService,
        ICreateDatabaseSchemaDefinitionService<Site> siteSchemaDefinitionService,
        ICreateDatabaseSchemaDefinitionService<Facility> facilitySchemaDefinitionService,
        ICreateDatabaseSchemaDefinitionService<FacilityLocationTypeAssociation> facilityLocationTypeAssociationSchemaDefinitionService)
    {
        // Each of the four services is checked separately, so the exception names the one
        // parameter that was null.
        _locationTypeSchemaDefinitionService = locationTypeSchemaDefinitionService ??
                                               throw new ArgumentNullException(nameof(locationTypeSchemaDefinitionService));
        _siteSchemaDefinitionService =
            siteSchemaDefinitionService ?? throw new ArgumentNullException(nameof(siteSchemaDefinitionService));
        _facilitySchemaDefinitionService = facilitySchemaDefinitionService ??
                                           throw new ArgumentNullException(nameof(facilitySchemaDefinitionService));
        _facilityLocationTypeAssociationSchemaDefinitionService = facilityLocationTypeAssociationSchemaDefinitionService ??
                                                                  throw new ArgumentNullException(nameof(facilityLocationTypeAssociationSchemaDefinitionService));
    }

    #endregion

    #region Methods

    protected override void Initialize()
    {
        if (_isInitialized) return;

        lock (_isInitializedLocker)
        {
            // Re-checked under the lock. A repeated run would fail on the first Add, for
            // typeof(LocationType), because that key is already present.
            if (_isInitialized) return;


            // Built first because the association table's foreign key to LocationType needs this
            // object. It is added to the dictionary right away, so if a later builder throws, this
            // entry is already present.
            var locationTypeTable =_locationTypeSchemaDefinitionService.CreateTableUsingPropertyNames(
                    "LocationType")
                .SetPrimaryKey("PK_LocationType", lt => lt.Id)
                .MapColumnIsRequired(lt => lt.Name, true)
                .MapColumnIsRequired(lt => lt.Modified, false)
                .MapColumnDataLength(lt => lt.Name, 50)
                .MapColumnDataLength(lt => lt.Description, 255)
                .MapColumnDataLength(lt => lt.Code, 255)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(LocationType), locationTypeTable);

            // Site has no foreign keys of its own but must exist before Facility, whose
            // FK_Facility_Site refers to siteTable and its Id column. PostalAddress is the only
            // Site column given 4000; Name gets 50 and the other text columns 255.
            var siteTable = _siteSchemaDefinitionService
                .CreateTableUsingPropertyNames("Site")
                .SetPrimaryKey("PK_Site", s => s.Id)
                .MapColumnIsRequired(s => s.Name, true)
                .MapColumnIsRequired(s => s.Modified, false)
                .MapColumnDataLength(s => s.Name, 50)
                .MapColumnDataLength(s => s.Description, 255)
                .MapColumnDataLength(s => s.Code, 255)
                .MapColumnDataLength(s => s.Address, 255)
                .MapColumnDataLength(s => s.Zip, 255)
                .MapColumnDataLength(s => s.City, 255)
                .MapColumnDataLength(s => s.Phone, 255)
                .MapColumnDataLength(s => s.Fax, 255)
                .MapColumnDataLength(s => s.Email, 255)
                .MapColumnDataLength(s => s.ContactPerson, 255)
                .MapColumnDataLength(s => s.ClinicCode, 255)
                .MapColumnDataLength(s => s.PostalAddress, 4000)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(Site), siteTable);

            // Links Facility.SiteId to Site.Id through the already built siteTable, and also sets
            // SiteId as required. Facility repeats Site's column lengths except for PostalAddress,
            // which it does not configure.
            var facilityTable = _facilitySchemaDefinitionService
                .CreateTableUsingPropertyNames("Facility")
                .SetPrimaryKey("PK_Facility", f => f.Id)
                .AddForeignKey<Site>("FK_Facility_Site", k => k.SiteId, siteTable, s => s.Id)
                .MapColumnIsRequired(f => f.SiteId, true)
                .MapColumnIsRequired(f => f.Name, true)
                .MapColumnIsRequired(f => f.Modified, false)
                .MapColumnDataLength(f => f.Name, 50)
                .MapColumnDataLength(f => f.Description, 255)
                .MapColumnDataLength(f => f.Code, 255)
                .MapColumnDataLength(f => f.Address, 255)
                .MapColumnDataLength(f => f.Zip, 255)
                .MapColumnDataLength(f => f.City, 255)
                .MapColumnDataLength(f => f.Phone, 255)
                .MapColumnDataLength(f => f.Fax, 255)
                .MapColumnDataLength(f => f.Email, 255)
                .MapColumnDataLength(f => f.ContactPerson, 255)
                .MapColumnDataLength(f => f.ClinicCode, 255)
                .Get();
            DatabaseTablesDictionary.Value.Add(typeof(Facility), facilityTable);

            // The link table has no Id of its own. Its key is the pair FacilityId and
            // LocationTypeId, and each part is a foreign key to a table built above. A further
            // index named UQ_FacilityLocationTypeAssociation, passed true, covers the same two
            // columns through an anonymous type holding both ids.
            var facilityLocationAssociation = _facilityLocationTypeAssociationSchemaDefinitionService
                .CreateTableUsingPropertyNames("FacilityLocationTypeAssociation")
                .SetCombinedPrimaryKey(
                    "PK_FacilityLocationTypeAssociation",
                    new Expression<Func<FacilityLocationTypeAssociation, object>>[]
                    {
                        fa => fa.FacilityId, fa => fa.LocationTypeId
                    })
                .AddForeignKey<Facility>("FK_Association_Facility", fa => fa.FacilityId, facilityTable, f => f.Id)
                .AddForeignKey<LocationType>("FK_Association_LocationType", fa => fa.LocationTypeId, locationTypeTable, lt => lt.Id)
                .AddIndex("UQ_FacilityLocationTypeAssociation", fa => new
                {
                    FacilityId = fa.FacilityId,
                    LocationTypeId = fa.LocationTypeId
                }, true)
                .Get();
            // Added last, after both tables its foreign keys reference are registered.
            DatabaseTablesDictionary.Value.Add(typeof(FacilityLocationTypeAssociation), facilityLocationAssociation);

            _isInitialized = true;
        }
    }

    #endregion

    #region Fields

    private readonly ICreateDatabaseSchemaDefinitionService<LocationType> _locationTypeSchemaDefinitionService;

    private readonly ICreateDatabaseSchemaDefinitionService<Site> _siteSchemaDefinitionService;

    private readonly ICreateDatabaseSchemaDefinitionService<Facility> _facilitySchemaDefinitionService;

    private readonly ICreateDatabaseSchemaDefinitionService<FacilityLocationTypeAssociation>
        _facilityLocationTypeAssociationSchemaDefinitionService;

    private bool _isInitialized;

    private readonly object _isInitializedLocker = new();

    #endregion
}

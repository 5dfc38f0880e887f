/*
 * Serves each entity set as an EF repository over the one shared CrmDbContext, creating each on
 * first use and keeping it for the life of this unit of work. The contact and Dapper repositories
 * instead come from the service container on every access. Because every EF repository shares the
 * context, Commit saves the changes made through all of them at once. Calling BeginTransaction,
 * Commit and CommitTransaction in that order makes those changes one transaction.
 */
using CleanArchitecture.Application.Common.Interfaces.Repository.Base;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Common.Interfaces.Repository.EF;
using CrmWebApi.Domain.Entities;
using CrmWebApi.Infrastructure.Repositories;
using Microsoft.Extensions.DependencyInjection;

namespace CrmWebApi.Infrastructure.Persistence;

/// <summary>
/// One unit of work over the one database, serving all three unit-of-work interfaces.
/// </summary>
public class UnitOfWork(CrmDbContext context, IServiceProvider services) : ISadraUnitOfWork, IDocumentUnitOfWork
{
    /// <summary>
    /// Holds one repository per entity type, keyed by the type. It lives as long as this unit of
    /// work, so two reads of the same property give the same repository.
    /// </summary>
    private readonly Dictionary<Type, object> _repositories = new();

    /// <summary>
    /// On the first call for a T, it builds a Repository&lt;T&gt; over the shared context and
    /// stores it; later calls return the stored one, cast back from object. For example, when
    /// CrmPayRequests is read twice, the second read finds the first instance in the dictionary.
    /// </summary>
    private IRepository<T> Repository<T>() where T : class
    {
        // Both TryGetValue and the indexer set are keyed by typeof(T), and this is the only place
        // the dictionary is written. So the cast below always meets a Repository<T>.
        if (!_repositories.TryGetValue(typeof(T), out var repository))
            _repositories[typeof(T)] = repository = new Repository<T>(context);
        return (IRepository<T>)repository;
    }

    /// <summary>
    /// Each of these properties only calls Repository&lt;T&gt; with its entity type, so after the
    /// first read a property costs one dictionary lookup.
    /// </summary>
    public IRepository<CRMContactRelation> CRMContactRelations => Repository<CRMContactRelation>();
    public IRepository<CrmRequestGood> CrmRequestGoods => Repository<CrmRequestGood>();
    public IRepository<CrmRequestGoodDetail> CrmRequestGoodDetails => Repository<CrmRequestGoodDetail>();
    public IRepository<GenSmsAttachment> GenSmsAttachments => Repository<GenSmsAttachment>();
    public IRepository<NtfyCategory> NtfyCategorys => Repository<NtfyCategory>();
    public IRepository<NtfyGroup> NtfyGroups => Repository<NtfyGroup>();
    public IRepository<NtfyCategoryProperty> NtfyCategoryPropertys => Repository<NtfyCategoryProperty>();
    public IRepository<NtfyProvider> NtfyProviders => Repository<NtfyProvider>();
    public IRepository<NtfyCategoryTemplate> NtfyCategoryTemplates => Repository<NtfyCategoryTemplate>();
    public IRepository<NtfyMessage> NtfyMessages => Repository<NtfyMessage>();
    public IRepository<CRMContactRelationType> CRMContactRelationTypes => Repository<CRMContactRelationType>();
    public IRepository<CRMTaskForm> TaskForms => Repository<CRMTaskForm>();
    public IRepository<CRMTaskFormRun> TaskFormRuns => Repository<CRMTaskFormRun>();
    public IRepository<CRMTaskFormType> TaskFormTypes => Repository<CRMTaskFormType>();
    public IRepository<GenDescription> GenDescriptions => Repository<GenDescription>();
    /// <summary>
    /// GenFormGrid holds the grid rows whose SpName the report query runs.
    /// </summary>
    public IRepository<GenFormGrid> GenFormGrid => Repository<GenFormGrid>();
    public IRepository<GenFormGridField> GenFormGridField => Repository<GenFormGridField>();
    public IRepository<GenForm> GenForm => Repository<GenForm>();
    public IRepository<GenKeyType> GenKeyType => Repository<GenKeyType>();
    public IRepository<GenSystem> GenSystem => Repository<GenSystem>();
    public IRepository<GenTypeForm> GenTypeForm => Repository<GenTypeForm>();
    public IRepository<GenFormPrint> GenFormPrint => Repository<GenFormPrint>();
    public IRepository<GenFormPrintDetail> GenFormPrintDetail => Repository<GenFormPrintDetail>();
    public IRepository<Menu> Menu => Repository<Menu>();
    public IRepository<MenuFavourite> MenuFavourite => Repository<MenuFavourite>();
    public IRepository<GenBank> GenBank => Repository<GenBank>();
    public IRepository<GenCity> GenCity => Repository<GenCity>();
    public IRepository<GenCategory> GenCategories => Repository<GenCategory>();
    public IRepository<Part> Parts => Repository<Part>();
    public IRepository<GenState> GenState => Repository<GenState>();
    public IRepository<GenTitle> GenTitles => Repository<GenTitle>();
    public IRepository<PayTblBaseInfo> PayTblBaseInfo => Repository<PayTblBaseInfo>();
    public IRepository<GenTreaterLrtype> GenTreaterLrtypes => Repository<GenTreaterLrtype>();
    public IRepository<CRMContactGroups> CRMContactGroups => Repository<CRMContactGroups>();
    public IRepository<CRMContactGroupType> CRMContactGroupType => Repository<CRMContactGroupType>();
    public IRepository<CRMContactAttachments> CRMContactAttachments => Repository<CRMContactAttachments>();
    public IRepository<CRMContactPropertyValue> CRMContactPropertyValues => Repository<CRMContactPropertyValue>();
    public IRepository<CRMContactProperty> CRMContactProperties => Repository<CRMContactProperty>();
    public IRepository<ACTActivity> ACTActivity => Repository<ACTActivity>();
    public IRepository<ACTProcessLevel> ACTProcessLevel => Repository<ACTProcessLevel>();
    public IRepository<ACTProcessLevelStatus> ACTProcessLevelStatus => Repository<ACTProcessLevelStatus>();
    public IRepository<ACTProcessLevelAction> ACTProcessLevelAction => Repository<ACTProcessLevelAction>();
    public IRepository<ACTRoleInActivity> ACTRoleInActivity => Repository<ACTRoleInActivity>();
    public IRepository<ACTProcess> ACTProcess => Repository<ACTProcess>();
    public IRepository<ACTActStatusHistory> ACTActStatusHistory => Repository<ACTActStatusHistory>();
    public IRepository<SalGoodsMatter> SalGoodsMatter => Repository<SalGoodsMatter>();
    public IRepository<SalGroupGood1> SalGroupGood1 => Repository<SalGroupGood1>();
    public IRepository<SalGroupGood2> SalGroupGood2 => Repository<SalGroupGood2>();
    public IRepository<SalGroupGood3> SalGroupGood3 => Repository<SalGroupGood3>();
    public IRepository<SalGoods> SalGoods => Repository<SalGoods>();
    public IRepository<SalGoodsPackageDetail> SalGoodsPackageDetails => Repository<SalGoodsPackageDetail>();
    public IRepository<SalProformaPayDetail> SalProformaPayDetails => Repository<SalProformaPayDetail>();
    public IRepository<SalProformaPackageDetail> SalProformaPackageDetails => Repository<SalProformaPackageDetail>();
    public IRepository<SalStore> SalStore => Repository<SalStore>();
    public IRepository<SalPorterage> SalPorterages => Repository<SalPorterage>();
    public IRepository<GenWebFormConfig> GenWebFormConfigs => Repository<GenWebFormConfig>();
    public IRepository<GenWebFormFieldConfig> GenWebFormFieldConfigs => Repository<GenWebFormFieldConfig>();
    public IRepository<CRMCampaign> CRMCampaigns => Repository<CRMCampaign>();
    public IRepository<CRMCampaignSession> CRMCampaignSessions => Repository<CRMCampaignSession>();
    public IRepository<CRMCampaignSessionContact> CRMCampaignSessionContacts => Repository<CRMCampaignSessionContact>();
    public IRepository<CRMContactJob> CRMContactJobs => Repository<CRMContactJob>();
    /// <summary>
    /// CRMDailyPrices is the set that the current-price query filters by validity window.
    /// </summary>
    public IRepository<CRMDailyPrice> CRMDailyPrices => Repository<CRMDailyPrice>();
    public IRepository<CRMDailyPriceDetail> CRMDailyPriceDetails => Repository<CRMDailyPriceDetail>();
    public IRepository<CrmRequestInquiry> CrmRequestInquiries => Repository<CrmRequestInquiry>();
    public IRepository<CrmRequestInquiryDetail> CrmRequestInquiryDetails => Repository<CrmRequestInquiryDetail>();
    public IRepository<SalProforma> SalProformas => Repository<SalProforma>();
    public IRepository<SalProformaDetail> SalProformaDetails => Repository<SalProformaDetail>();
    public IRepository<CrmPayRequest> CrmPayRequests => Repository<CrmPayRequest>();
    public IRepository<CrmPayRequestDetail> CrmPayRequestDetails => Repository<CrmPayRequestDetail>();
    public IRepository<CrmPayType> CrmPayTypes => Repository<CrmPayType>();
    public IRepository<ContactTreeDataInfo> ContactTreeDataInfo => Repository<ContactTreeDataInfo>();
    /// <summary>
    /// global:: starts the name lookup at the root namespace, so General.Entity.Treater cannot be
    /// taken for a nearer name.
    /// </summary>
    public IRepository<global::General.Entity.Treater> Treaters => Repository<global::General.Entity.Treater>();
    public IRepository<GenDocument> GenDocuments => Repository<GenDocument>();
    /// <summary>
    /// These five come from the service container on every read and are not stored in the
    /// dictionary. Whether two reads share an instance depends on how each is registered.
    /// </summary>
    public ICRMContactRepository CRMContact => services.GetRequiredService<ICRMContactRepository>();
    /// <summary>
    /// The report query runs a grid's stored procedure through ReportDapper.
    /// </summary>
    public IReportDapperRepository ReportDapper => services.GetRequiredService<IReportDapperRepository>();
    public IReportDocsDapperRepository ReportDocsDapper => services.GetRequiredService<IReportDocsDapperRepository>();
    public ITashimDapperRepository TashimDapper => services.GetRequiredService<ITashimDapperRepository>();
    public IMenuDapperRepository MenuDapper => services.GetRequiredService<IMenuDapperRepository>();

    /// <summary>
    /// Saves every pending change the shared context tracks, whichever repository made it, and
    /// returns the count of entries written.
    /// </summary>
    public Task<int> Commit(CancellationToken cancellationToken = default, bool withDateTrace = true, bool withEditUser = true)
        => context.SaveChangesAsync(cancellationToken);

    /// <summary>
    /// The transaction is kept as the context's current one instead of being returned, and later
    /// saves run inside it until CommitTransaction.
    /// </summary>
    public async Task BeginTransaction(CancellationToken cancellationToken)
        => await context.Database.BeginTransactionAsync(cancellationToken);

    /// <summary>
    /// Commits the context's current transaction, so BeginTransaction must come first; with none
    /// open, EF throws InvalidOperationException.
    /// </summary>
    public Task CommitTransaction(CancellationToken cancellationToken)
        => context.Database.CommitTransactionAsync(cancellationToken);
}

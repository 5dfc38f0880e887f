/*
 * Gathers the data access for contact, notification, task-form, form and grid, activity, sales,
 * campaign and payment entities behind one unit of work. A service can then reach every repository
 * through a single injected object. Most members are generic IRepository instances. CRMContact
 * uses a specialised EF repository interface, and the last four members are Dapper repositories
 * for reports, report documents, Tashim and menus.
 */
using CleanArchitecture.Application.Common.Interfaces.Repository.Base;
using CrmWebApi.Application.Common.Interfaces.Repository.Dapper;
using CrmWebApi.Application.Common.Interfaces.Repository.EF;
using CrmWebApi.Domain.Entities;
using ACTActivity = CrmWebApi.Domain.Entities.ACTActivity;
using ACTProcessLevel = CrmWebApi.Domain.Entities.ACTProcessLevel;

namespace CrmWebApi.Application.Common.Interfaces;

public interface ISylerioUnitOfWork : IUnitOfWork
{
    IRepository<CRMContactRelation> CRMContactRelations { get; }
    IRepository<CrmRequestGood> CrmRequestGoods { get; }
    IRepository<CrmRequestGoodDetail> CrmRequestGoodDetails { get; }
    IRepository<GenSmsAttachment> GenSmsAttachments { get; }
    /// <summary>
    /// Notification entities: categories, groups, category properties, providers, templates and
    /// messages.
    /// </summary>
    IRepository<NtfyCategory> NtfyCategorys { get; }
    IRepository<NtfyGroup> NtfyGroups { get; }
    IRepository<NtfyCategoryProperty> NtfyCategoryPropertys { get; }
    IRepository<NtfyProvider> NtfyProviders { get; }
    IRepository<NtfyCategoryTemplate> NtfyCategoryTemplates { get; }
    IRepository<NtfyMessage> NtfyMessages { get; }
    IRepository<CRMContactRelationType> CRMContactRelationTypes { get; }
    /// <summary>
    /// Task form definitions, their runs and their types.
    /// </summary>
    IRepository<CRMTaskForm> TaskForms { get; }
    IRepository<CRMTaskFormRun> TaskFormRuns { get; }
    IRepository<CRMTaskFormType> TaskFormTypes { get; }

    /// <summary>
    /// Descriptions, form, grid and print definitions, menus and favourites, and base lookups such
    /// as banks and cities.
    /// </summary>
    IRepository<GenDescription> GenDescriptions { get; }
    IRepository<GenFormGrid> GenFormGrid { get; }
    IRepository<GenFormGridField> GenFormGridField { get; }
    IRepository<GenForm> GenForm { get; }
    IRepository<GenKeyType> GenKeyType { get; }
    IRepository<GenSystem> GenSystem { get; }
    IRepository<GenTypeForm> GenTypeForm { get; }
    IRepository<GenFormPrint> GenFormPrint { get; }
    IRepository<GenFormPrintDetail> GenFormPrintDetail { get; }
    IRepository<Menu> Menu { get; }
    IRepository<MenuFavourite> MenuFavourite { get; }
    IRepository<GenBank> GenBank { get; }
    IRepository<GenCity> GenCity { get; }



    IRepository<GenCategory> GenCategories { get; }
    IRepository<Part> Parts { get; }
    IRepository<GenState> GenState { get; }
    IRepository<GenTitle> GenTitles { get; }
    IRepository<PayTblBaseInfo> PayTblBaseInfo { get; }
    IRepository<GenTreaterLrtype> GenTreaterLrtypes { get; }
    /// <summary>
    /// This is the only member typed with an EF-specific interface. Beyond the
    /// IRepository&lt;CRMContact&gt; members, it adds GetDirectReportContacts.
    /// </summary>
    ICRMContactRepository CRMContact { get; }
    IRepository<CRMContactGroups> CRMContactGroups { get; }
    IRepository<CRMContactGroupType> CRMContactGroupType { get; }
    IRepository<CRMContactAttachments> CRMContactAttachments { get; }
    IRepository<CRMContactPropertyValue> CRMContactPropertyValues { get; }
    IRepository<CRMContactProperty> CRMContactProperties { get; }

    /// <summary>
    /// Activities, process levels, level statuses, level actions and roles within an activity.
    /// </summary>
    IRepository<ACTActivity> ACTActivity { get; }
    IRepository<ACTProcessLevel> ACTProcessLevel { get; }
    IRepository<ACTProcessLevelStatus> ACTProcessLevelStatus { get; }
    IRepository<ACTProcessLevelAction> ACTProcessLevelAction { get; }
    IRepository<ACTRoleInActivity> ACTRoleInActivity { get; }

    /// <summary>
    /// Goods, three levels of goods groups, package details, proforma pay and package details,
    /// stores and porterage.
    /// </summary>
    IRepository<SalGoodsMatter> SalGoodsMatter { get; }
    IRepository<SalGroupGood1> SalGroupGood1 { get; }
    IRepository<SalGroupGood2> SalGroupGood2 { get; }
    IRepository<SalGroupGood3> SalGroupGood3 { get; }
    IRepository<SalGoods> SalGoods { get; }
    IRepository<SalGoodsPackageDetail> SalGoodsPackageDetails { get; }
    IRepository<SalProformaPayDetail> SalProformaPayDetails { get; }
    IRepository<SalProformaPackageDetail> SalProformaPackageDetails { get; }
    IRepository<SalStore> SalStore { get; }
    IRepository<SalPorterage> SalPorterages { get; }
    /// <summary>
    /// Web form configuration, campaigns with their sessions and session contacts, contact jobs,
    /// daily prices and inquiries.
    /// </summary>
    IRepository<GenWebFormConfig> GenWebFormConfigs { get; }
    IRepository<GenWebFormFieldConfig> GenWebFormFieldConfigs { get; }
    IRepository<CRMCampaign> CRMCampaigns { get; }
    IRepository<CRMCampaignSession> CRMCampaignSessions { get; }
    IRepository<CRMCampaignSessionContact> CRMCampaignSessionContacts { get; }
    IRepository<CRMContactJob> CRMContactJobs { get; }
    IRepository<CRMDailyPrice> CRMDailyPrices { get; }
    IRepository<CRMDailyPriceDetail> CRMDailyPriceDetails { get; }
    IRepository<CrmRequestInquiry> CrmRequestInquiries { get; }
    IRepository<CrmRequestInquiryDetail> CrmRequestInquiryDetails { get; }

    /// <summary>
    /// Proformas with their details, and payment requests with their details and pay types.
    /// </summary>
    IRepository<SalProforma> SalProformas { get; }
    IRepository<SalProformaDetail> SalProformaDetails { get; }
    IRepository<CrmPayRequest> CrmPayRequests { get; }
    IRepository<CrmPayRequestDetail> CrmPayRequestDetails { get; }
    IRepository<CrmPayType> CrmPayTypes { get; }
    /// <summary>
    /// Dapper-based query repositories, typed separately from the IRepository members above.
    /// </summary>
    IReportDapperRepository ReportDapper { get; }
    IReportDocsDapperRepository ReportDocsDapper { get; }
    ITashimDapperRepository TashimDapper { get; }
    /// <summary>
    /// Returns per-user menu access rows through GetMenuPerUser.
    /// </summary>
    IMenuDapperRepository MenuDapper { get; }
}

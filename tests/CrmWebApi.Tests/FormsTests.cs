/*
 * Drives the form-configuration endpoints over HTTP: form types, form filters, web-form field
 * settings, grid column layouts, descriptions, menu favourites, task form types and task forms.
 * Rows are seeded through ApiFactory and read back either through the API or straight from the
 * database with api.Read. Body, Get and Send wrap the calls. Get returns only the data property,
 * while Send carries a JSON body for PUT and DELETE. SeedWebForm and SeedGrid build the parent
 * rows the field tests need, and Column builds one grid column payload. The last two tests resolve
 * FluentValidation validators from the service container and validate models directly, without any
 * endpoint.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using CrmWebApi.Application.Common.Dtos.GenKeyTypes;
using CrmWebApi.Application.Features.GenDescriptions.Commands.Create;
using CrmWebApi.Application.Features.GenKeyTypes.Commands.Create;
using CrmWebApi.Application.Features.NtfyCategoryPropertys.Commands.Create;
using CrmWebApi.Application.Features.NtfyCategoryPropertys.Commands.Update;
using CrmWebApi.Application.Features.NtfyCategorys.Commands.Create;
using CrmWebApi.Application.Features.NtfyCategorys.Commands.Update;
using CrmWebApi.Application.Features.NtfyCategoryTemplates.Commands.Create;
using CrmWebApi.Application.Features.NtfyCategoryTemplates.Commands.Update;
using CrmWebApi.Application.Features.NtfyGroups.Commands.Create;
using CrmWebApi.Application.Features.NtfyMessages.Commands.Create;
using CrmWebApi.Application.Features.NtfyProviders.Commands.Create;
using CrmWebApi.Application.Features.TaskForms.Commands.Create;
using CrmWebApi.Domain.Entities;
using FluentValidation;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace CrmWebApi.Tests;

/// <summary>Form settings, grid layouts, descriptions, menu favourites, task forms, and the validators without a job.</summary>
[Collection("api")]
public class FormsTests(ApiFactory api)
{
    /// <summary>
    /// Reads the body whatever the status, for calls whose failure answer is checked.
    /// </summary>
    private static async Task<JsonElement> Body(HttpResponseMessage answer) => await answer.Content.ReadFromJsonAsync<JsonElement>();

    /// <summary>
    /// GetFromJsonAsync throws on a non-success status, so this helper suits only calls expected to
    /// succeed.
    /// </summary>
    private async Task<JsonElement> Get(string url) => (await (await api.SignedInClient()).GetFromJsonAsync<JsonElement>(url)).GetProperty("data");

    /// <summary>
    /// Builds the request by hand because the PUT and DELETE calls here carry a JSON body.
    /// </summary>
    private static async Task<JsonElement> Send(HttpClient client, HttpMethod method, string url, object body)
        => await Body(await client.SendAsync(new HttpRequestMessage(method, url) { Content = JsonContent.Create(body) }));

    [Fact]
    public async Task GenTypeFormGetAllQuery_pages_the_form_types()
    {
        await api.Seed(new GenTypeForm { TypeForm = "ورود", FkfSystem = 81 }, new GenTypeForm { TypeForm = "گزارش", FkfSystem = 81 },
            new GenTypeForm { TypeForm = "لیست", FkfSystem = 81 });

        var page = await Get("api/GenTypeForms/GenTypeFormGetAll?pageNumber=1&pageSize=2");

        Assert.Equal(2, page.GetProperty("items").GetArrayLength());
        // The check is for at least 3, not exactly 3, because the database is shared with other
        // tests that also add form types.
        Assert.True(page.GetProperty("totalCount").GetInt32() >= 3);
    }

    [Fact]
    public async Task GenFormFilterGetQuery_lists_the_filters_of_the_form()
    {
        var form = new GenForm { FormName = "FilterForm81", FkfSystem = 81, FkftypeForm = 1 };
        var other = new GenForm { FormName = "OtherForm81", FkfSystem = 81, FkftypeForm = 1 };
        await api.Seed(form, other);
        await api.Seed(new GenFormFilter { FieldName = "Date", Title = "تاریخ", ComponentType = "date", FkfForm = form.PkfForm, IsBasic = true },
            new GenFormFilter { FieldName = "Customer", ComponentType = "combo", FkfForm = form.PkfForm, Endpoint = "api/Treaters/AllTreaters" },
            new GenFormFilter { FieldName = "Other", ComponentType = "text", FkfForm = other.PkfForm });

        var filters = await Get($"api/GenFormFilters/GenFormFilterGet?fkfForm={form.PkfForm}");

        // Only the two filters of this form are expected, and sorting keeps the check independent
        // of the returned order.
        Assert.Equal(["Customer", "Date"], filters.EnumerateArray().Select(f => f.GetProperty("fieldName").GetString()).Order());
        Assert.Contains(filters.EnumerateArray(), f => f.GetProperty("endpoint").GetString() == "api/Treaters/AllTreaters");
    }

    private async Task<GenWebFormConfig> SeedWebForm(string formName)
    {
        var config = new GenWebFormConfig { FormName = formName, FkfSystem = 81 };
        await api.Seed(config);
        // Two visible fields, Name at position 1 and Mobile at 2, which the update and listing
        // tests rely on.
        await api.Seed(new GenWebFormFieldConfig { FkfWebFormConfig = config.PkfWebFormConfig, FieldName = "Name", Caption = "نام", IsVisible = true, OrderBy = 1 },
            new GenWebFormFieldConfig { FkfWebFormConfig = config.PkfWebFormConfig, FieldName = "Mobile", Caption = "موبایل", IsVisible = true, OrderBy = 2 });
        return config;
    }

    [Fact]
    public async Task GenWebFormConfigUpdateCommand_rewrites_the_field_and_stamps_the_user()
    {
        var config = await SeedWebForm("UpdateForm81");
        var field = await api.Read(db => db.Set<GenWebFormFieldConfig>().SingleAsync(f => f.FkfWebFormConfig == config.PkfWebFormConfig && f.FieldName == "Mobile"));
        var client = await api.SignedInClient();

        // isVisible is left out of this payload, and the test expects the stored field to end up
        // not visible.
        var answer = await Send(client, HttpMethod.Put, "api/GenWebFormConfig/GenWebFormConfigUpdate", new
        {
            genWebFormFieldConfigUpdateDto = new { field.PkfWebFormFieldConfig, fkfWebFormConfig = config.PkfWebFormConfig, fieldName = "Mobile", caption = "تلفن همراه", isMandatory = true, orderBy = 5 }
        });

        // The answer carries the parent form's key, not the updated field's key.
        Assert.Equal(config.PkfWebFormConfig, answer.GetProperty("data").GetInt32());
        var stored = await api.Read(db => db.Set<GenWebFormFieldConfig>().AsNoTracking().SingleAsync(f => f.PkfWebFormFieldConfig == field.PkfWebFormFieldConfig));
        // The test expects EditedUser 1 for the signed-in client and a non-null edit time.
        Assert.Equal(("تلفن همراه", true, false, 5, 1), (stored.Caption, stored.IsMandatory, stored.IsVisible, stored.OrderBy, stored.EditedUser));
        Assert.NotNull(stored.EditedDateTime);
    }

    [Fact]
    public async Task GenWebFormConfigUpdateCommand_refuses_a_field_that_does_not_exist()
    {
        var answer = await (await api.SignedInClient()).PutAsJsonAsync("api/GenWebFormConfig/GenWebFormConfigUpdate",
            new { genWebFormFieldConfigUpdateDto = new { pkfWebFormFieldConfig = 999999, caption = "x" } });

        // An unknown field key ends in a 500 with the reason in errorList, not in a
        // succeeded=false answer.
        Assert.Equal(HttpStatusCode.InternalServerError, answer.StatusCode);
        Assert.Equal("کانفیگ داینامیک تعریف نشده است", (await Body(answer)).GetProperty("errorList")[0].GetString());
    }

    [Fact]
    public async Task GenWebFormConfigGetAllQuery_lists_the_form_headers()
    {
        await SeedWebForm("AllForm81");

        var forms = await Get("api/GenWebFormConfig/GenWebFormConfigGetAll");

        Assert.Contains(forms.EnumerateArray(), f => f.GetProperty("formName").GetString() == "AllForm81" && f.GetProperty("fkfSystem").GetInt32() == 81);
    }

    [Fact]
    public async Task GenWebFormConfigGetByFormNameQuery_gives_the_form_with_its_fields()
    {
        await SeedWebForm("NamedForm81");

        var form = await Get("api/GenWebFormConfig/GenWebFormConfigGetByFormName?formName=NamedForm81&fkfSystem=81");

        Assert.Equal(["Mobile", "Name"], form.GetProperty("genWebFormFieldConfig").EnumerateArray().Select(f => f.GetProperty("fieldName").GetString()).Order());
        // The same form name under system 82 gives null data, so the lookup matches on name and
        // system together.
        Assert.Equal(JsonValueKind.Null, (await Get("api/GenWebFormConfig/GenWebFormConfigGetByFormName?formName=NamedForm81&fkfSystem=82")).ValueKind);
    }

    [Fact]
    public async Task GenWebFormConfigGetByIdQuery_gives_the_form_with_its_fields()
    {
        var config = await SeedWebForm("IdForm81");

        var form = await Get($"api/GenWebFormConfig/GenWebFormConfigGetById?id={config.PkfWebFormConfig}");

        Assert.Equal("IdForm81", form.GetProperty("formName").GetString());
        Assert.Equal(2, form.GetProperty("genWebFormFieldConfig").GetArrayLength());
    }

    /// <summary>
    /// Payload for one grid column. A pkf of 0 asks for a new row, while an existing key updates
    /// that row.
    /// </summary>
    private static object Column(int pkf, int gridId, string fieldName, string caption, short rowNumber) => new
    {
        pkfFormGridField = pkf, genFormGridId = gridId, formName = "GridForm81", gridName = "Main", mergeColumn = false, rightToLeft = true,
        fieldName, caption, type = "string", format = "", isVisible = true, width = "100", rowNumber, isMandatory = false,
        isAggregate = false, isPkf = false, fkfSystem = 81
    };

    private async Task<(GenForm form, GenFormGrid grid)> SeedGrid(string formName)
    {
        // A form with a single grid named Main, the grid name that the column payloads and delete
        // requests use.
        var form = new GenForm { FormName = formName, FkfSystem = 81, FkftypeForm = 3 };
        await api.Seed(form);
        var grid = new GenFormGrid { FkfForm = form.PkfForm, GridName = "Main" };
        await api.Seed(grid);
        return (form, grid);
    }

    /// <summary>
    /// Reads straight from the database in key order, which is creation order. The query is
    /// untracked so each call sees the stored values.
    /// </summary>
    private Task<List<GenFormGridField>> Columns(int gridId) => api.Read(db => db.Set<GenFormGridField>().AsNoTracking()
        .Where(f => f.GenFormGridId == gridId).OrderBy(f => f.PkfFormGridField).ToListAsync());

    [Fact]
    public async Task GenFormGridFieldCreateCommand_saves_and_then_rewrites_the_users_layout()
    {
        var (_, grid) = await SeedGrid("CreateGrid81");
        var client = await api.SignedInClient();

        // The first save creates Code at row 1 and Name at row 2 for user 1. Its answer is not
        // checked.
        await client.PostAsJsonAsync("api/GenFormGridFields/GenFormGridFieldCreate",
            new { genFormGridFieldCreateList = new[] { Column(0, grid.PkfFormGrid, "Code", "کد", 1), Column(0, grid.PkfFormGrid, "Name", "نام", 2) }, userId = 1 });
        var saved = await Columns(grid.PkfFormGrid);
        // The second save updates Code by its key with a new caption and row 2, and adds Price at
        // row 3. Name is not sent.
        var answer = await Body(await client.PostAsJsonAsync("api/GenFormGridFields/GenFormGridFieldCreate",
            new { genFormGridFieldCreateList = new[] { Column(saved[0].PkfFormGridField, grid.PkfFormGrid, "Code", "کد کالا", 2), Column(0, grid.PkfFormGrid, "Price", "قیمت", 3) }, userId = 1 }));

        Assert.True(answer.GetProperty("data").GetBoolean());
        var columns = await Columns(grid.PkfFormGrid);
        // Name is still there unchanged, so a save changes only the columns it names. UserId ?? 0
        // turns a missing user into 0, which fails the comparison.
        Assert.Equal([("کد کالا", (short)2, 1), ("نام", (short)2, 1), ("قیمت", (short)3, 1)], columns.Select(c => (c.Caption, c.RowNumber, c.UserId ?? 0)));
    }

    [Fact]
    public async Task GenFormGridFieldDeleteV2Command_removes_only_that_users_layout()
    {
        var (form, grid) = await SeedGrid("DeleteGrid81");
        // Two identical Code columns that differ only in the user argument, 1 and 2.
        await api.Seed(GenFormGridField.Create(grid.PkfFormGrid, null, "Main", false, true, "Code", "کد", null, "", true, null, 1, null, false, false, 1, null, 81),
            GenFormGridField.Create(grid.PkfFormGrid, null, "Main", false, true, "Code", "کد", null, "", true, null, 1, null, false, false, 2, null, 81));

        var answer = await Send(await api.SignedInClient(), HttpMethod.Delete, "api/GenFormGridFields/GenFormGridFieldDeleteV2",
            new { formName = "DeleteGrid81", fkfSystem = 81, fkfTypeForm = form.FkftypeForm, gridName = "Main", userId = 1 });

        Assert.True(answer.GetProperty("data").GetBoolean());
        // Deleting user 1's layout leaves only user 2's column.
        Assert.Equal(2, Assert.Single(await Columns(grid.PkfFormGrid)).UserId);
    }

    [Fact]
    public async Task GenFormGridFieldDeleteV2Command_fails_on_a_form_or_grid_that_does_not_exist()
    {
        var (form, _) = await SeedGrid("DeleteGrid82");
        var client = await api.SignedInClient();

        // Both requests name the same system and form type; one has an unknown form name and the
        // other an unknown grid name.
        var noForm = await Send(client, HttpMethod.Delete, "api/GenFormGridFields/GenFormGridFieldDeleteV2",
            new { formName = "NoSuchForm82", fkfSystem = 81, fkfTypeForm = form.FkftypeForm, gridName = "Main", userId = 1 });
        var noGrid = await Send(client, HttpMethod.Delete, "api/GenFormGridFields/GenFormGridFieldDeleteV2",
            new { formName = "DeleteGrid82", fkfSystem = 81, fkfTypeForm = form.FkftypeForm, gridName = "NoSuchGrid", userId = 1 });

        // Each miss answers succeeded=false with its own message, one for the form and one for the
        // grid.
        Assert.Equal((false, "فرم یافت نشد"), (noForm.GetProperty("succeeded").GetBoolean(), noForm.GetProperty("messages").GetString()));
        Assert.Equal((false, "جدول فرم یافت نشد"), (noGrid.GetProperty("succeeded").GetBoolean(), noGrid.GetProperty("messages").GetString()));
    }

    [Fact]
    public async Task GenDescriptionQuery_lists_the_descriptions_filtered_by_activity_and_type()
    {
        await api.Seed(new GenDescription { Title = "شرط 1", IsActive = true, TypeId = 81 }, new GenDescription { Title = "شرط 2", IsActive = false, TypeId = 81 },
            new GenDescription { Title = "شرط 3", IsActive = true, TypeId = 82 });

        static List<string?> Titles(JsonElement list) => list.EnumerateArray().Select(d => d.GetProperty("title").GetString()).ToList();

        // Type 81 gives both rows, the inactive one included, in the order they were seeded. The
        // type 82 row is left out.
        Assert.Equal(["شرط 1", "شرط 2"], Titles(await Get("api/GenDescriptions/GenDescription?typeId=81")));
        Assert.Equal(["شرط 1"], Titles(await Get("api/GenDescriptions/GenDescription?typeId=81&onlyIsActive=true")));
        // Without typeId every type is searched, so type 82's active row appears.
        Assert.Contains("شرط 3", Titles(await Get("api/GenDescriptions/GenDescription?onlyIsActive=true")));
    }

    [Fact]
    public async Task MenuFavouriteCreateCommand_stores_the_favourite_of_the_user()
    {
        var menu = new Menu { FkfSystem = 81, Title = "پیش فاکتور" };
        await api.Seed(menu);

        var answer = await Body(await (await api.SignedInClient()).PostAsJsonAsync("api/Menus/MenuFavouriteCreate",
            new { menuFavouriteCreateDto = new { menuId = menu.Id, userId = 7 } }));

        // IsFavourite is not sent, yet the test expects it stored as true.
        var id = answer.GetProperty("data").GetProperty("id").GetInt32();
        var stored = await api.Read(db => db.Set<MenuFavourite>().SingleAsync(f => f.Id == id));
        Assert.Equal((menu.Id, 7, true), (stored.MenuId, stored.UserId, stored.IsFavourite));
    }

    /// <summary>
    /// Posts a new task form type and returns its key from the answer's pkfTaskFormType.
    /// </summary>
    private static async Task<int> CreateType(HttpClient client, string title, bool isActive)
        => (await Body(await client.PostAsJsonAsync("api/TaskFormTypes/TaskFormTypeCreate", new { title, isActive })))
            .GetProperty("data").GetProperty("pkfTaskFormType").GetInt32();

    /// <summary>
    /// Lists every type's title through the API, so each check sees what the endpoint returns.
    /// </summary>
    private async Task<List<string?>> TypeTitles()
        => (await Get("api/TaskFormTypes/TaskFormTypeGetAll")).EnumerateArray().Select(t => t.GetProperty("title").GetString()).ToList();

    [Fact]
    public async Task TaskFormTypeCreateCommand_stores_the_type()
    {
        var client = await api.SignedInClient();

        var id = await CreateType(client, "تماس آزمون", true);

        Assert.True(id > 0);
        Assert.Contains("تماس آزمون", await TypeTitles());
    }

    [Fact]
    public async Task TaskFormTypeUpdateCommand_rewrites_the_type_of_the_id()
    {
        var client = await api.SignedInClient();
        var id = await CreateType(client, "جلسه آزمون", false);

        // The update names the row by id and replaces both its title and its activity.
        var answer = await Send(client, HttpMethod.Put, "api/TaskFormTypes/TaskFormTypeUpdate", new { id, title = "جلسه حضوری آزمون", isActive = true });

        Assert.Equal(id, answer.GetProperty("data").GetProperty("pkfTaskFormType").GetInt32());
        var titles = await TypeTitles();
        Assert.Contains("جلسه حضوری آزمون", titles);
        Assert.DoesNotContain("جلسه آزمون", titles);
    }

    [Fact]
    public async Task TaskFormTypeUpdateCommand_fails_on_an_id_that_does_not_exist()
    {
        var answer = await Send(await api.SignedInClient(), HttpMethod.Put, "api/TaskFormTypes/TaskFormTypeUpdate", new { id = 999999, title = "x", isActive = true });

        Assert.False(answer.GetProperty("succeeded").GetBoolean());
        // The failed update must not have written its title anywhere.
        Assert.DoesNotContain("x", await TypeTitles());
    }

    [Fact]
    public async Task TaskFormTypeDeleteCommand_removes_the_type_and_fails_the_second_time()
    {
        var client = await api.SignedInClient();
        var id = await CreateType(client, "حذفی آزمون", true);

        var first = await Send(client, HttpMethod.Delete, "api/TaskFormTypes/TaskFormTypeDelete", new { id });
        // The second delete fails because the row is already gone.
        var second = await Send(client, HttpMethod.Delete, "api/TaskFormTypes/TaskFormTypeDelete", new { id });

        Assert.True(first.GetProperty("data").GetBoolean());
        Assert.False(second.GetProperty("succeeded").GetBoolean());
        Assert.DoesNotContain("حذفی آزمون", await TypeTitles());
    }

    [Fact]
    public async Task TaskFormTypeGetAllQuery_lists_the_types()
    {
        var client = await api.SignedInClient();
        await CreateType(client, "پیگیری آزمون", true);
        await CreateType(client, "بازدید آزمون", false);

        var titles = await TypeTitles();

        Assert.Contains("پیگیری آزمون", titles);
        Assert.Contains("بازدید آزمون", titles);
    }

    [Fact]
    public async Task TaskFormQuery_lists_the_task_forms_or_only_the_active_ones()
    {
        await api.Seed(new CRMTaskForm { Title = "فعال آزمون", IsActive = true, Code = 8101, StartDateTime = new DateTime(2024, 5, 1), DeadLineDateTime = new DateTime(2024, 5, 9) },
            new CRMTaskForm { Title = "بسته آزمون", IsActive = false, Code = 8102, StartDateTime = new DateTime(2024, 5, 1), DeadLineDateTime = new DateTime(2024, 5, 9) });

        static List<string?> Titles(JsonElement list) => list.EnumerateArray().Select(f => f.GetProperty("title").GetString()).ToList();
        var all = Titles(await Get("api/TaskForms/TaskForm"));
        var active = Titles(await Get("api/TaskForms/TaskForm?onlyIsActive=true"));

        Assert.Contains("بسته آزمون", all);
        Assert.Contains("فعال آزمون", active);
        // onlyIsActive=true drops the inactive form, while without the flag both forms are listed.
        Assert.DoesNotContain("بسته آزمون", active);
    }

    /// <summary>
    /// Each model leaves one required value empty and is paired with the message expected for it.
    /// NtfyCategoryTemplateAddModel appears twice, each time with the other field filled. The
    /// GenKeyType cases are an empty title and a 51-character one, one past the 50 limit its
    /// message gives.
    /// </summary>
    public static TheoryData<object, string> EmptyRequiredFields => new()
    {
        { new GenDescriptionAddModel(), "Title الزامی است" },
        { new NtfyCategoryAddModel(), "Title الزامی است" },
        { new NtfyCategoryPropertyAddModel(), "Title الزامی است" },
        { new NtfyCategoryTemplateAddModel { Body = "متن" }, "CategoryId الزامی است" },
        { new NtfyCategoryTemplateAddModel { CategoryId = 1 }, "Body الزامی است" },
        { new NtfyGroupAddModel(), "Title الزامی است" },
        { new NtfyMessageAddModel(), "Body الزامی است" },
        { new NtfyProviderAddModel(), "Title الزامی است" },
        { new TaskFormAddModel(), "Title الزامی است" },
        { new NtfyCategoryUpdateCommand(), "Id الزامی است" },
        { new NtfyCategoryPropertyUpdateCommand(), "Id الزامی است" },
        { new NtfyCategoryTemplateUpdateCommand(), "Id الزامی است" },
        { new GenKeyTypeCreateCommand(new GenKeyTypeCreateDto("")), "عنوان الزامی است" },
        { new GenKeyTypeCreateCommand(new GenKeyTypeCreateDto(new string('x', 51))), "طول عنوان نباید بیشتر از 50 کاراکتر باشد" },
    };

    [Theory]
    [MemberData(nameof(EmptyRequiredFields))]
    public async Task The_validators_without_a_job_reject_an_empty_required_field_with_its_message(object model, string message)
    {
        using var scope = api.Services.CreateScope();
        // The validator type is built at run time from the model's type and used through the
        // non-generic IValidator. GetRequiredService throws when no validator is registered, so a
        // missing registration also fails the case.
        var validator = (IValidator)scope.ServiceProvider.GetRequiredService(typeof(IValidator<>).MakeGenericType(model.GetType()));

        // The non-generic ValidateAsync takes a validation context, hence the
        // ValidationContext<object> wrapper around the model.
        var result = await validator.ValidateAsync(new ValidationContext<object>(model));

        Assert.Contains(message, result.Errors.Select(e => e.ErrorMessage));
    }

    [Fact]
    public async Task The_validators_without_a_job_pass_a_filled_model()
    {
        using var scope = api.Services.CreateScope();

        // Filled counterparts of three of the failing cases, each expected to be valid.
        var results = new[]
        {
            await scope.ServiceProvider.GetRequiredService<IValidator<NtfyCategoryTemplateAddModel>>().ValidateAsync(new NtfyCategoryTemplateAddModel { CategoryId = 1, Body = "متن" }),
            await scope.ServiceProvider.GetRequiredService<IValidator<NtfyCategoryUpdateCommand>>().ValidateAsync(new NtfyCategoryUpdateCommand { Id = 3 }),
            await scope.ServiceProvider.GetRequiredService<IValidator<GenKeyTypeCreateCommand>>().ValidateAsync(new GenKeyTypeCreateCommand(new GenKeyTypeCreateDto("نوع"))),
        };

        Assert.All(results, r => Assert.True(r.IsValid));
    }
}

/*
 * Renders a card form for requesting a new smart card and passes the filled `SCRequestModel` to
 * the parent through the `CreateSC` callback. The parent provides the card types and the country
 * list as parameters. `OnParametersSet` turns the card types into display models and preselects
 * the first type. The form, the checkbox and text-field helpers, and the card picker all read and
 * write the shared `_scModel` and `_pickupInOffice` fields. Because every change handler is bound
 * with this component as its receiver, each edit re-renders the component, which lets fields show
 * or hide as soon as a checkbox changes. `RequestSCAsync` completes the model for office pickup
 * and then invokes the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using BlazorApplicationInsights.Interfaces;
using EZIDSharedComponents.Models;
using EZIDWeb.Shared.Models;
using CyretroUIShared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor;
using EZIDSharedComponents.ResourceFiles;

namespace EZIDSharedComponents.Components;

public class RequestSCComponent : ComponentBase
{
	private const string HalfColumnClass = "col-sm-12 col-lg-6 col-md-12";
	private const string WideColumnClass = "col-sm-12 col-lg-4 col-md-12";
	private const string NarrowColumnClass = "col-sm-12 col-lg-4 col-md-4";
	/// <summary>
	/// Inline style for the tinted box that wraps each checkbox; `RenderCheckBox` uses it for every
	/// checkbox it draws.
	/// </summary>
	private const string CheckBoxBoxStyle = "background-color: rgba(0, 123, 224, 0.07); box-shadow: none;margin-top: 32px; padding: 5px 0 0 ; border-radius: 4px;margin-bottom:15px";
	/// <summary>
	/// JavaScript for the image's onError attribute: if a card image fails to load, the browser
	/// swaps in the default image.
	/// </summary>
	private const string DefaultCardImage = "this.src = 'images/app/default.png'";

	[Inject]
	private IApplicationInsights AppInsights { get; set; }
	[Inject]
	private ISnackbar Snackbar { get; set; }
	[Inject]
	private IStringLocalizer<Resource> _localizer { get; set; }
	
	/// <summary>
	/// True while `CreateSC` is being awaited. `BuildRenderTree` then shows a disabled button with
	/// a spinner in place of the clickable one.
	/// </summary>
	private bool _saving = false;
	
	[Parameter]
	public List<string> AvailableSCs { get; set; }
	[Parameter]
	public List<DBSupportedCountries> Countries { get; set; }
	
	[Parameter]
	public EventCallback<SCRequestModel> CreateSC { get; set; }
	
	/// <summary>
	/// One display model per entry of `AvailableSCs`, in the same order. It is rebuilt on every
	/// parameter set and read by `RenderSmartCardTypes`.
	/// </summary>
	private List<SCImageModel> scDisplays = new List<SCImageModel>();
	
	private SCRequestModel _scModel = new SCRequestModel();
	/// <summary>
	/// Kept outside `_scModel` because it only controls which inputs are shown and how
	/// `RequestSCAsync` fills the address.
	/// </summary>
	private bool _pickupInOffice = false;
	
	/// <summary>
	/// Runs each time the parent supplies parameters. Every call resets the selected type to the
	/// first available type. When the list is null or empty, `scDisplays` stays empty and `SCType`
	/// keeps its earlier value.
	/// </summary>
	protected override void OnParametersSet()
	{
		scDisplays = new List<SCImageModel>();
		if (AvailableSCs != null && AvailableSCs.Any())
		{
			_scModel.SCType = AvailableSCs[0];
			foreach (string scType in AvailableSCs)
			{
				scDisplays.Add(new SCImageModel(scType));
			}
		}
	}

	/// <summary>
	/// Blazor re-renders when this handler first yields at the await, so the disabled spinner
	/// button is visible while the parent handles the request. The component renders again after it
	/// returns.
	/// </summary>
	private async Task RequestSCAsync()
	{
		_saving = true;
		// Office pickup hides the address inputs, so those fields are filled with the placeholder
		// "office" here instead.
		if (_pickupInOffice)
		{
			_scModel.Address = "office";
			_scModel.City = "office";
			_scModel.State = "office";
			_scModel.ZipCode = "office";
			// Takes the first country name in list order. For example, with countries [Canada,
			// Mexico] this gives "Canada". With an empty list it falls back to "United States".
			_scModel.Country = Countries.Select(i => i.CountryName).FirstOrDefault("United States");
		}
		
		await CreateSC.InvokeAsync(_scModel);
		_saving = false;
	}
	
	private void KeySelected(string key)
	{
		_scModel.SCType = key;
	}
	
	private void CountrySelected(string key)
	{
		_scModel.Country = key;
	}

	/// <summary>
	/// Sequence numbers here are fixed per source position so the diffing algorithm can match
	/// frames across renders. The helper methods restart at 0 because each call is wrapped in its
	/// own region.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "card mb-3 ");
		builder.AddAttribute(2, "style", "border-radius: 10px;");

		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "card-header");
		builder.AddAttribute(5, "style", "background-color: transparent;");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "row");

		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", HalfColumnClass);
		builder.OpenElement(10, "h4");
		builder.AddAttribute(11, "style", "margin-top: 8px;margin-bottom: .5rem;");
		builder.AddContent(12, _localizer["Request New Smart Card"].Value);
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(13, "\n");

		builder.OpenElement(14, "div");
		builder.AddAttribute(15, "class", HalfColumnClass);
		if (_saving)
		{
			builder.OpenElement(16, "button");
			// The overload with no value adds a boolean attribute set to true, so the button
			// renders as disabled.
			builder.AddAttribute(17, "disabled");
			builder.AddAttribute(18, "class", "btn btn-primary float-right");
			builder.AddAttribute(19, "style", "margin-top: 4px;");
			builder.AddMarkupContent(20, "<span class='fa-left fas fa-sync-alt spinning'></span>");
			builder.AddContent(21, _localizer["RequestingSC"].Value);
			builder.CloseElement();
		}
		else
		{
			builder.OpenElement(22, "button");
			builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RequestSCAsync));
			builder.AddAttribute(24, "style", "margin-top: 4px;");
			builder.AddAttribute(25, "class", "btn btn-primary float-right");
			builder.AddContent(26, _localizer["RequestSC"].Value);
			builder.CloseElement();
		}
		builder.CloseElement();

		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(27, "\n");

		builder.OpenElement(28, "div");
		builder.AddAttribute(29, "class", "card-body");
		builder.OpenElement(30, "h5");
		builder.AddContent(31, _localizer["UserDetails"].Value);
		builder.CloseElement();
		builder.AddMarkupContent(32, "\n");

		builder.OpenComponent<EditForm>(33);
		builder.AddAttribute(34, "Model", _scModel);
		// The `EditContext` argument is not used. The lambda returns `RenderRequestForm` as the
		// form's child fragment, so its inputs bind against `_scModel` through the `EditForm`.
		builder.AddAttribute(35, "ChildContent", (RenderFragment<EditContext>)(context => RenderRequestForm));
		builder.CloseComponent();

		// The type picker appears only when there are at least two choices. With exactly one,
		// `OnParametersSet` has already chosen it.
		if (AvailableSCs != null && AvailableSCs.Count > 1)
		{
			builder.OpenElement(36, "h5");
			builder.AddContent(37, _localizer["SmartCard Type"].Value);
			builder.CloseElement();
			builder.AddMarkupContent(38, "\n");
			builder.OpenComponent<MudGrid>(39);
			builder.AddAttribute(40, "Spacing", 3);
			builder.AddAttribute(41, "Justify", Justify.Center);
			builder.AddAttribute(42, "ChildContent", (RenderFragment)RenderSmartCardTypes);
			builder.CloseComponent();
		}

		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// Lays out three fixed rows plus an optional address row. Whether the email field and the
	/// address fields appear depends on the current checkbox states, read at render time.
	/// </summary>
	private void RenderRequestForm(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "row");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", WideColumnClass);
		// Each helper call sits in its own region, so the helper's internal sequence numbers,
		// starting at 0, do not clash with this method's numbers.
		builder.OpenRegion(4);
		RenderCheckBox(builder, _localizer["ReqBehalf"], _scModel.BehalfSomeone, value => _scModel.BehalfSomeone = value);
		builder.CloseRegion();
		builder.CloseElement();
		builder.AddMarkupContent(5, "\n");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", WideColumnClass);
		// The email field exists only while "on behalf" is ticked. Unticking removes the input,
		// but any email already typed stays in `_scModel.SomeOnesEmail`.
		if (_scModel.BehalfSomeone)
		{
			builder.OpenRegion(8);
			RenderTextField(builder, "SomeOneEmail", _localizer["Request for Email"], _localizer["ReqForEmailPlaceholder"],
				_scModel.SomeOnesEmail, value => _scModel.SomeOnesEmail = value, () => _scModel.SomeOnesEmail);
			builder.CloseRegion();
		}
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(9, "\n");

		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "row");
		builder.OpenElement(12, "div");
		builder.AddAttribute(13, "class", WideColumnClass);
		builder.OpenRegion(14);
		RenderCheckBox(builder, _localizer["InOfficePick"], _pickupInOffice, value => _pickupInOffice = value);
		builder.CloseRegion();
		builder.CloseElement();
		// Office pickup drops the Address and City columns from this row. The State/Country/Zip
		// row below is skipped for the same reason.
		if (!_pickupInOffice)
		{
			builder.OpenElement(15, "div");
			builder.AddAttribute(16, "class", WideColumnClass);
			builder.OpenRegion(17);
			RenderTextField(builder, "Address", _localizer["Address"], _localizer["EnterAddress"],
				_scModel.Address, value => _scModel.Address = value, () => _scModel.Address);
			builder.CloseRegion();
			builder.CloseElement();
			builder.AddMarkupContent(18, "\n");
			builder.OpenElement(19, "div");
			builder.AddAttribute(20, "class", WideColumnClass);
			builder.OpenRegion(21);
			RenderTextField(builder, "City", _localizer["City"], _localizer["City"],
				_scModel.City, value => _scModel.City = value, () => _scModel.City);
			builder.CloseRegion();
			builder.CloseElement();
		}
		builder.CloseElement();

		if (!_pickupInOffice)
		{
			builder.OpenElement(22, "div");
			builder.AddAttribute(23, "class", "row");
			builder.OpenElement(24, "div");
			builder.AddAttribute(25, "class", NarrowColumnClass);
			builder.OpenRegion(26);
			RenderTextField(builder, "State", _localizer["State"], _localizer["State"],
				_scModel.State, value => _scModel.State = value, () => _scModel.State);
			builder.CloseRegion();
			builder.CloseElement();
			builder.AddMarkupContent(27, "\n");
			builder.OpenElement(28, "div");
			builder.AddAttribute(29, "class", NarrowColumnClass);
			builder.OpenComponent<GenericDropdownComponent>(30);
			builder.AddAttribute(31, "OptionSelected", EventCallback.Factory.Create<string>(this, CountrySelected));
			// The dropdown starts from the model's current country. A selection flows back through
			// `CountrySelected`.
			builder.AddAttribute(32, "DefaultValue", _scModel.Country);
			// Builds a new alphabetically sorted list of country names on each render, independent
			// of the order in `Countries`.
			builder.AddAttribute(33, "AvailableOptions", Countries.Select(i => i.CountryName).OrderBy(s => s).ToList());
			builder.AddAttribute(34, "Title", _localizer["Country"].Value);
			builder.CloseComponent();
			builder.CloseElement();
			builder.AddMarkupContent(35, "\n");
			builder.OpenElement(36, "div");
			builder.AddAttribute(37, "class", NarrowColumnClass);
			builder.OpenRegion(38);
			RenderTextField(builder, "ZipCode", _localizer["ZipCode"], _localizer["ZipCode"],
				_scModel.ZipCode, value => _scModel.ZipCode = value, () => _scModel.ZipCode);
			builder.CloseRegion();
			builder.CloseElement();
			builder.CloseElement();
		}

		builder.OpenElement(39, "div");
		builder.AddAttribute(40, "class", "row");
		builder.OpenElement(41, "div");
		builder.AddAttribute(42, "class", "col-sm-12 col-lg-12 col-md-12");
		builder.OpenRegion(43);
		RenderTextField(builder, "ReasonForRequest", _localizer["ReasonForRequest"], _localizer["EnterReasonForRequest"],
			_scModel.ReasonForRequest, value => _scModel.ReasonForRequest = value, () => _scModel.ReasonForRequest);
		builder.CloseRegion();
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// `value` only sets the initial checked state. The box changes state only through `setValue`,
	/// which the caller uses to write back to its own field.
	/// </summary>
	private void RenderCheckBox(RenderTreeBuilder builder, string label, bool value, Action<bool> setValue)
	{
		builder.OpenElement(0, "div");
		builder.OpenElement(1, "div");
		builder.AddAttribute(2, "class", "form-group");
		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "row");
		builder.AddAttribute(5, "style", "margin-left:-5px;margin-right:-10px");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "box");
		builder.AddAttribute(8, "style", CheckBoxBoxStyle);
		builder.OpenComponent<MudCheckBox<bool>>(9);
		builder.AddAttribute(10, "Style", "margin-bottom: -13px;margin-top: -10px;");
		builder.AddAttribute(11, "Color", Color.Primary);
		builder.AddAttribute(12, "Label", label);
		builder.AddAttribute(13, "Value", value);
		// Creating the callback with this component as receiver triggers a re-render after
		// `setValue` runs, which is what shows or hides the dependent fields.
		builder.AddAttribute(14, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// `id` is used both as the label's for target and as the input's id, which ties the label to
	/// its input.
	/// </summary>
	private void RenderTextField(RenderTreeBuilder builder, string id, string label, string placeholder, string value,
		Action<string> setValue, Expression<Func<string>> valueExpression)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "form-group");
		builder.OpenElement(2, "label");
		builder.AddAttribute(3, "for", id);
		builder.AddContent(4, label);
		builder.CloseElement();
		builder.AddMarkupContent(5, "\n");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "row");
		builder.OpenComponent<InputText>(8);
		builder.AddAttribute(9, "id", id);
		builder.AddAttribute(10, "class", "form-control");
		builder.AddAttribute(11, "Placeholder", placeholder);
		builder.AddAttribute(12, "Value", value);
		builder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
		// `InputText` needs `ValueExpression` to identify the bound field within the `EditForm`'s
		// `EditContext`. Without it, the component throws when it initializes.
		builder.AddAttribute(14, "ValueExpression", valueExpression);
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// Each type goes in its own `MudItem` within the grid. `selected` is computed here once per
	/// card by exact string comparison with the current `SCType`.
	/// </summary>
	private void RenderSmartCardTypes(RenderTreeBuilder builder)
	{
		foreach (SCImageModel scType in scDisplays)
		{
			bool selected = scType.KeyName.Equals(_scModel.SCType);
			builder.OpenComponent<MudItem>(0);
			// The loop variable is captured per iteration, so each card's fragment refers to its
			// own type and selection flag.
			builder.AddAttribute(1, "ChildContent", (RenderFragment)(itemBuilder => RenderSmartCard(itemBuilder, scType, selected)));
			builder.CloseComponent();
		}
	}

	private void RenderSmartCard(RenderTreeBuilder builder, SCImageModel scType, bool selected)
	{
		builder.OpenElement(0, "div");
		// Clicking anywhere on the card stores that card's `KeyName` as the chosen type. The
		// resulting re-render moves the highlighted border to that card.
		builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => KeySelected(scType.KeyName)));
		builder.AddAttribute(2, "class", "card");
		// Only the border color changes for the chosen card; the width is the same whether or not
		// it is selected.
		builder.AddAttribute(3, "style", selected ? "width: 18rem;border-color: #007BE0;" : "width: 18rem;");
		builder.OpenElement(4, "img");
		builder.AddAttribute(5, "class", "card-img-top");
		// The image path is the fixed `images/app/` folder followed by the model's `ImageUrl`. If
		// the load fails, `DefaultCardImage` replaces it.
		builder.AddAttribute(6, "src", "images/app/" + scType.ImageUrl);
		builder.AddAttribute(7, "onError", DefaultCardImage);
		builder.AddAttribute(8, "alt", scType.KeyName);
		builder.CloseElement();
		builder.AddMarkupContent(9, "\n");
		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "card-body");
		builder.OpenComponent<MudText>(12);
		builder.AddAttribute(13, "Typo", Typo.h5);
		builder.AddAttribute(14, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, scType.KeyName)));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
	}
}

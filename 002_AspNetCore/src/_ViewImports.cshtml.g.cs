#pragma checksum "/Views/_ViewImports.cshtml" "{8829d00f-11b8-4213-878b-770e8597ac16}" "8eeabd5a1cbf174ced515ed2047646843faf0387"
namespace AspNetCore
{
	#line hidden
	using Microsoft.AspNetCore.Mvc;
	using Microsoft.AspNetCore.Mvc.Rendering;
	using Microsoft.AspNetCore.Mvc.ViewFeatures;
	using Microsoft.AspNetCore.Mvc.Localization;
	using EaInfoportT3;
	using EaInfoportT3.Controllers;
	using EaInfoportT3.Models;
	using EaInfoportT3.Models.AccountViewModels;
	using EaInfoportT3.Models.DynamicDetailViewModels;
	using EaInfoportT3.Models.ManageViewModels;
	using EaInfoportT3.Models.RepositoryViewModels;
	using EaInfoportT3.Models.SearchViewModels;
	using EaInfoportT3.Models.TreeViewModels;
	using EaInfoportT3.Models.ViewViewModels;
	using EaInfoportT3.Services;
}

using AutoMapper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models;
using Dalnolio.AntiVirus.Business.AdminLauncher.ViewModels;

namespace Dalnolio.AntiVirus.Business.AdminLauncher
{
    /// <summary>
    ///     A profile that configures default application-wide conversion settings.
    /// </summary>
    public class ModelMapperProfile : Profile
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ModelMapperProfile" /> class.
        /// </summary>
        public ModelMapperProfile()
        {
            // ReverseMap also lets edits in the view model be mapped back. Both ServerInfo and
            // UserServerInfo share the one view model type.
            CreateMap<ServerInfo, ServerInfoViewModel>().ReverseMap();
            CreateMap<UserServerInfo, ServerInfoViewModel>().ReverseMap();
        }
    }
}

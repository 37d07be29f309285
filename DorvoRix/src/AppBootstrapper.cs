/*
 * Builds an AutoMapper mapper whose only map copies PersonalInfoDTO values into UserModel, and
 * checks that map before handing the mapper out.
 */
using AutoMapper;
using DorvoRix.Models.Common;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;

namespace DorvoRix
{
    public static class AppBootstrapper
    {
        public static IMapper CreateMapper() {    
            var configuration = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<PersonalInfoDTO, UserModel>()
                .DisableCtorValidation()
                .ForMember(vm => vm.UserId, opt => opt.Ignore())
                .ForMember(vm => vm.ImagePath, opt => opt.Ignore())
                .ForMember(vm => vm.GenderSelection, opt => opt.Ignore())
                .ForMember(vm => vm.MainMemberID, opt => opt.Ignore())
                .ForMember(vm => vm.Relationship, opt => opt.Ignore());
            });
            
            // Throws here, at creation, if any UserModel member is left without a source or an
            // ignore rule.
            configuration.AssertConfigurationIsValid();
            return configuration.CreateMapper();
        }
    }
}

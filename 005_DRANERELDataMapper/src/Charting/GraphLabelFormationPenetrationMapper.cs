/*
 * Registers AutoMapper maps both ways for the entity that links a graph label to a formation
 * penetration. Entity to rest copies members whose names match. Rest to entity ignores
 * FormationPenetration, GraphLabel and ChangeState, so those members on the destination are left
 * as they were and only the plain values come from the rest model.
 */
using AutoMapper;
using DRANEREL.Charting.Entity;
using DRANEREL.Rest.Model.Charting;

namespace DRANEREL.DataMapper.Charting
{
    public class GraphLabelFormationPenetrationMapper : BaseMapper<DRANEREL.Charting.Entity.GraphLabelFormationPenetration, DRANEREL.Rest.Model.Charting.GraphLabelFormationPenetration>
    {
        public static void Configure()
        {
            //EF to Rest
            Mapper.CreateMap<DRANEREL.Charting.Entity.GraphLabelFormationPenetration, DRANEREL.Rest.Model.Charting.GraphLabelFormationPenetration>();

            //Rest to EF
            Mapper.CreateMap<DRANEREL.Rest.Model.Charting.GraphLabelFormationPenetration, DRANEREL.Charting.Entity.GraphLabelFormationPenetration>()
                .ForMember(g => g.FormationPenetration, opt => opt.Ignore())
                .ForMember(g => g.GraphLabel, opt => opt.Ignore())
                .ForMember(c => c.ChangeState, opt => opt.Ignore());
        }
    }
}

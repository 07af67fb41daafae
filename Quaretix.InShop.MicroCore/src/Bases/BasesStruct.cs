/*
 * Wrapper structs that each carry one attributes object, one for an ISObject type and one for a
 * nest.
 */
namespace Quaretix.InShop.MicroCore.Bases
{
    public struct ISObjectTypeData
    {
		public ISObjectTypeAttributes ISObjectType;
    }

    public struct NestData
    {
        public NestAttributes Nest;
    }

}

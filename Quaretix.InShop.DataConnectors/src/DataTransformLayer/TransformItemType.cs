namespace Quaretix.InShop.DataConnectors.DataTransformLayer
{
    /// <summary>
    /// Selects routes from a transform, either all of them or one by ID.
    /// </summary>
    public enum TransformItemType
    {
        /// <summary>
        /// Definice trsformace pro ziskani z prvni transformace Transformi
        /// </summary>
        Routes,
        /// <summary>
        /// Definice trsformace pro ziskani z prvni transformace Transformi, definovanou jeho Id.
        /// </summary>
        RouteByID
    }
}

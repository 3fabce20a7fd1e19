// Marks this part as a mapping assembly: MapManager.LoadVJMapsAssembly keeps only the dlls of
// Maps/ that carry Zenletia.PHPCA.MappingAssembly (matched by type name).
[assembly: Zenletia.PHPCA.MappingAssembly("005_ZenletiaPHPCAMapsCalendarFunctio")]

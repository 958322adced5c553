namespace SharpMap.Properties
{
    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    var temp = new System.Resources.ResourceManager("SharpMap.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string CoverageFeatureProvider_CannotSetFeaturesOtherThanSpatialData
        {
            get { return ResourceManager.GetString("CoverageFeatureProvider_CannotSetFeaturesOtherThanSpatialData", resourceCulture); }
        }

        internal static string CoverageFeatureProvider_CannotSetFeaturetype
        {
            get { return ResourceManager.GetString("CoverageFeatureProvider_CannotSetFeaturetype", resourceCulture); }
        }

        internal static string CoverageFeatureProvider_CannotSetMultipleFeaturesOnSpatialDataProvider
        {
            get { return ResourceManager.GetString("CoverageFeatureProvider_CannotSetMultipleFeaturesOnSpatialDataProvider", resourceCulture); }
        }

        internal static string FeatureProviderMask_SpatialDataTypeNotSupported
        {
            get { return ResourceManager.GetString("FeatureProviderMask_SpatialDataTypeNotSupported", resourceCulture); }
        }

        internal static string GradientTheme_GetFillColors_GetFillColors__length_of_targer_array_should_match_number_of_source_values
        {
            get { return ResourceManager.GetString("GradientTheme_GetFillColors_GetFillColors__length_of_targer_array_should_match_number_of_source_values", resourceCulture); }
        }

        internal static string GradientTheme_GetStyle_Gradient_theme_only_supports_numeric_value_types__double__float_or_int__
        {
            get { return ResourceManager.GetString("GradientTheme_GetStyle_Gradient_theme_only_supports_numeric_value_types__double__float_or_int__", resourceCulture); }
        }

        internal static string GradientTheme_GetStyle_Invalid_Attribute_type_in_Gradient_Theme___Couldn_t_parse_attribute__must_be_numerical_
        {
            get { return ResourceManager.GetString("GradientTheme_GetStyle_Invalid_Attribute_type_in_Gradient_Theme___Couldn_t_parse_attribute__must_be_numerical_", resourceCulture); }
        }

        internal static string GradientTheme_GetStyle_MinStyle_and_MaxStyle_must_be_of_the_same_type
        {
            get { return ResourceManager.GetString("GradientTheme_GetStyle_MinStyle_and_MaxStyle_must_be_of_the_same_type", resourceCulture); }
        }

        internal static string GradientTheme_GetStyle_Only_SharpMap_Styles_VectorStyle_and_SharpMap_Styles_LabelStyle_are_supported_for_the_gradient_theme
        {
            get { return ResourceManager.GetString("GradientTheme_GetStyle_Only_SharpMap_Styles_VectorStyle_and_SharpMap_Styles_LabelStyle_are_supported_for_the_gradient_theme", resourceCulture); }
        }

        internal static string GradientTheme_InterpolateBrush_Only_SolidBrush_brushes_are_supported_in_GradientTheme
        {
            get { return ResourceManager.GetString("GradientTheme_InterpolateBrush_Only_SolidBrush_brushes_are_supported_in_GradientTheme", resourceCulture); }
        }

        internal static string GradientTheme_InterpolatePen_Only_SolidColor_pens_are_supported_in_GradientTheme
        {
            get { return ResourceManager.GetString("GradientTheme_InterpolatePen_Only_SolidColor_pens_are_supported_in_GradientTheme", resourceCulture); }
        }

        internal static string IndexedRectilinearValueGrid_IndexedRectilinearValueGrid_Number_of_values_mismatch__Expected__0__values_but_received__1__values
        {
            get { return ResourceManager.GetString("IndexedRectilinearValueGrid_IndexedRectilinearValueGrid_Number_of_values_mismatch__Expected__0__values_but_received__1__values", resourceCulture); }
        }

        internal static string SharpMapLayerFactory_GetCoverageLayerRenderError
        {
            get { return ResourceManager.GetString("SharpMapLayerFactory_GetCoverageLayerRenderError", resourceCulture); }
        }
    }
}

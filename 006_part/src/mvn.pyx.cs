/// <summary>
/// Plain data holder grouping two public integer fields, with no behavior.
/// </summary>
public class __pyx_opt_args_5scipy_5stats_3mvn_fw_asfortranarray
{
    public int __pyx_n;
    public int alignment;
}

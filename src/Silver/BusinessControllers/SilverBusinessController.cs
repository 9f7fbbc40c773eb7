using Silver.Models.EditModel.Controller;

namespace Silver.BusinessControllers;

/// <summary>
/// A controller at run time, with its configuration.
/// </summary>
public class SilverBusinessController
{
    public BusinessControllerEditModel Configuration { get; set; }
}

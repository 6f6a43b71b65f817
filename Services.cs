/// <summary>
/// Groups the service classes under one name, as some callers write them:
/// Services.BaseService is the BaseService.
/// </summary>
public static class Services {
	public class BaseService : global::BaseService {
	}
}

/*
 * Holds the key prefix shared by job management entries in interim storage.
 */
namespace QuareVel.JobManagement;

public static class JobManagementConstants
{
  public static string InterimStorageKeyPrefix = "JM_";
}

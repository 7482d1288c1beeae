/*
 * Holds four Inspector-set strings and has no behaviour of its own.
 */
using UnityEngine;


[ExecuteInEditMode] 
public class CheckIABValidate : MonoBehaviour
{
    public string packageName;
    public string client_id;
    public string client_secret;
    public string refresh_token;
}

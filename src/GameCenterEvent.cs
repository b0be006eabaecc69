/*
 * Signs the local player in to the social platform when the object starts. The callback logs the
 * user name, id and underage flag, or a failure line.
 */
using UnityEngine;

public class GameCenterEvent: MonoBehaviour {
    void Start () {
        Social.localUser.Authenticate(success => {
            if (success) {
                Debug.Log("----------------Authentication successful");
            string userInfo = "Username: " + Social.localUser.userName + 
                "\nUser ID: " + Social.localUser.id + 
                "\nIsUnderage: " + Social.localUser.underage;
            Debug.Log(userInfo);
            }
            else
            {   
                Debug.Log("----------------Authentication failed");
            }
        });
    }
    
    void Update () {
    }
}

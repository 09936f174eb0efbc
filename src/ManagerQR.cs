/*
 * Scans QR codes, checks that they point to the expected promotional host, validates each new code
 * with a web request and rewards the player at every third accepted code. Start registers the
 * scanner events and OnDestroy removes them. A scan reaches onScannerMessage, and SendPincode then
 * filters it and rejects codes already stored. WaitForRequest records an accepted code, increments
 * User.NumCodeQR and picks the popup to show. ClosePopup hides the popup and, at a reward count,
 * returns to the main screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using TMPro;
using System;

public class ManagerQR : MonoBehaviour {

    /// <summary>
    /// The extracted code is appended to this value as-is to form the validation request.
    /// </summary>
    public string url = "http://codes.example/hanimonz/?code=";

    public TextMeshProUGUI frase;
    public GameObject popup;

    void Start()
    {
        // register events
        EasyCodeScanner.Initialize();
        // Each += has a matching -= in OnDestroy, so the static scanner events stop calling this
        // component once it is destroyed.
        EasyCodeScanner.OnScannerMessage += onScannerMessage;
        EasyCodeScanner.OnScannerEvent += onScannerEvent;
        EasyCodeScanner.OnDecoderMessage += onDecoderMessage;
    }
    void OnDestroy()
    {
        // unRegister all events
        EasyCodeScanner.OnScannerMessage -= onScannerMessage;
        EasyCodeScanner.OnScannerEvent -= onScannerEvent;
        EasyCodeScanner.OnDecoderMessage -= onDecoderMessage;
    }


	// Update is called once per frame
	void Update () {
      
    }

    // Events Handlers
    void onScannerMessage(string data)
    {
        Debug.Log("EasyCodeScannerExample - onScannerMessage data=:" + data);
        SendPincode(data);
    }

    public void InitScanning()
    {
        // Results come back asynchronously through the events registered in Start.
        EasyCodeScanner.launchScanner(true, "Escaneando", -1, true);
    }

    public void SendPincode(string data)
    {
        // "https" is stripped before "http", because the reverse order would leave a stray "s".
        // Replace removes every occurrence anywhere in the string. Example: a link on the expected
        // host ending in /h/ABC ends up as ABC.
        data = data.Replace("https", string.Empty);
        data = data.Replace("http", string.Empty);

        if (data.Contains("://m.qrpromo.example/h/"))
        {
            string realData = data.Replace("://m.qrpromo.example/h/", string.Empty);

            // Codes already stored are rejected locally without a request, so each code can count
            // only once.
            if (!User.DoesThatQRCodeExist(realData))
            {
                WWW www = new WWW(url + realData);
                StartCoroutine(WaitForRequest(www, realData));
            }
            else
            {
                ShowPopup("Ups!\n\nYa has escaneado este Código QR, escanea otro distinto.");

            }       

        }
        else
        {
            ShowPopup("Ups!\n\nEste código QR no existe, escanea uno de los código QR que encontrarás en los Pack de Prirera.");
        }


    }


    IEnumerator WaitForRequest(WWW www, string code)
    {
        Debug.Log("Inside of WaitForRequest");
        // Yielding the WWW object suspends the coroutine until the request has finished.
        yield return www;
        if (www.error == null)
        {
            Debug.Log("www.error == null");
            // Only this exact body counts as valid; any other successful response is just logged
            // and changes nothing.
            if (www.data == "{\"result\":\"ok\"}")
            {
                User.AddQRCode(code);
                User.NumCodeQR++;
                Debug.Log("Codigo valido! NumCodeQR: " + User.NumCodeQR);

                // Progress popups cover counts 1, 2, 4, 5, 7 and 8, while 3, 6 and 9 are handled
                // by the reward branches below, so each accepted scan shows one popup.
                switch (User.NumCodeQR)
                {
                    case 1:
                        ShowPopup("¡Genial!\n\nEscanea dos códigos QR más para desbloquear el primer súper power-up");
                    break;
                    case 2:
                        ShowPopup("¡Uou!\n\nEscanea un código QR más para desbloquear el primer súper power-up");
                    break;
                    case 4:
                        ShowPopup("¡Genial!\n\nEscanea dos códigos QR más para desbloquear el segundo power-up");
                    break;
                    case 5:
                        ShowPopup("¡Uou!\n\nEscanea un código QR más para desbloquear el segundo súper power-up");
                    break;
                    case 7:
                        ShowPopup("¡Genial!\n\nEscanea dos códigos QR más para desbloquear el tercer power-up");
                    break;
                    case 8:
                        ShowPopup("¡Uou!\n\nEscanea un código QR más para desbloquear el tercer súper power-upp");
                    break;

                }

                // Every third code grants 20 currency, an unlock, an item and an analytics event;
                // this count also makes ClosePopup load the main screen.
                if(User.NumCodeQR == 3)
                {
                    User.Currency += 20;
                    User.CodeUnlock("1111");
                    User.Item.SetItem("Break Dance", 1);
                    GoogleAnalytics.Client.SendEventHit("QR", "Unlocked", "Break Dance", 1, false);

                    ShowPopup("¡Súper!\n\nHas desbloqueado el baile break dance.\n\nVe la pantalla de entrenamiento para empezar la sesión.");
                   
                }
                else if(User.NumCodeQR == 6)
                {
                    User.Currency += 20;
                    User.CodeUnlock("2222");
                    User.Item.SetItem("Súper Ultraelement", 1);
                    GoogleAnalytics.Client.SendEventHit("QR", "Unlocked", "Super Ultraelement", 1, false);

                    ShowPopup("¡Impresionante!\n\nHas desbloqueado un súper Ultraelement.\n\n¡Ve a la pantalla de Ultraelements y rellena las barras a tope!");
                  
                }
                else if(User.NumCodeQR == 9)
                {
                    User.Currency += 20;
                    User.CodeUnlock("3333");
                    User.Item.SetItem("Kumewa", 1);
                    GoogleAnalytics.Client.SendEventHit("QR", "Unlocked", "Kumewa", 1, false);

                    ShowPopup("¡Impresionante!\n\nHas desbloqueado a Kumewa.\n\n¡Alimenta a tu Animonz con esta súper fruta!");

                }
                else if(User.NumCodeQR > 9) // Para el futuro
                {
                    ShowPopup("¡Hey!\n\nYa has desbloqueado todos los power-ups.\n\nPuedes conseguir más comida, entrenamientos y Ultraelements en la tienda.\n\n¡Tus Animonzs te están esperando!");

                }

                // Sent for every accepted code, rewarded or not.
                GoogleAnalytics.Client.SendEventHit("QR", "Scanned", string.Empty, 1, false);            
            }
           
            Debug.Log("WWW Ok!: " + www.data);
        }
        else
        {
            // A failed request shows the same "code does not exist" message as an unrecognised
            // link.
            Debug.Log("WWW Error: " + www.error);
            ShowPopup("Ups!\n\nEste código QR no existe, escanea uno de los código QR que encontrarás en los Pack de Prirera.");
        }
    }

    void onScannerEvent(string eventStr)
    {
        Debug.Log("EasyCodeScannerExample - onScannerEvent:" + eventStr);
    }

    void onDecoderMessage(string data)
    {
        Debug.Log("EasyCodeScannerExample - onDecoderMessage data:" + data);
    }


    void ShowPopup(string _frase)
    {
        // Each call overwrites the text, so only the latest message is visible.
        frase.text = _frase;

        popup.SetActive(true);

        Debug.LogError("Popup QR");
    }

    public void ClosePopup()
    {
        popup.SetActive(false);

        // The check uses the stored count, not which popup was shown, so closing any popup while
        // the count is 3, 6 or 9 loads the main screen.
        switch(User.NumCodeQR)
        {
            case 3:
            case 6:
            case 9:
                LoadLevel.Load("Main Screen");
                break;
        }
    }

}

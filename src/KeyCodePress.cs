/*
 * Runs a keypad puzzle. Start builds a random secret code and two decoy codes and writes them into
 * three hint texts, with the real one at a random position. Keypad buttons call keyCodePressed to
 * fill keysPressed, which enables confirm once the buffer is full. confirmButton compares the
 * digits in order: a full match turns the code box green and plays the success sound, and a
 * mismatch turns it red with the other sound. flushMemory clears the entry and locks the keys for
 * a moment, and Keypaddoff hides the keypad after a success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeyCodePress : MonoBehaviour
{
    public int[ ] keysPressed;
    public int[ ] vaultkeyCode;
    public int[ ] fakeKeyCodes_1;
    public int[ ] fakeKeyCodes_2;
    
    public Button[ ] keys;
    public int arrayIndex;
    public int arrayLength;
    public int confirmationIndex;
    public Button confirmButton_Scene;
    public Text[ ] keyCodeHint;
    public InputField textkeyCodeEnteredTextField;
    public int RandomHintNumber; 
    public AudioSource wrongKeyCode;
    public AudioSource rightKeyCode;
    public Image CodeBox;


    void Start (  )
    {
        RandomHintNumber = Random.Range ( 0 , keyCodeHint.Length ); 
        for ( int i = 0 ; i < vaultkeyCode.Length ; i++ )
        {
            // Integer Random.Range excludes its upper bound, so each digit is 0 to 8; both decoy
            // arrays must be at least as long as vaultkeyCode.
            vaultkeyCode[ i ] = Random.Range ( 0 , 9 ); 
            fakeKeyCodes_1[ i ] = Random.Range ( 0 , 9 ); 
            fakeKeyCodes_2[ i ] = Random.Range ( 0 , 9 ); 
            // The digits are appended, so any text already in the hint stays in front of them.
            keyCodeHint[ RandomHintNumber ].text += vaultkeyCode[ i ].ToString(); 
        }
        // The other two hints show the fake codes.
        assignOtherHints ( RandomHintNumber );
    }

	void assignOtherHints(int temp)
	{
		// Only picks 0, 1 and 2 are handled, each filling the two hints not chosen; for example, a
		// pick of 1 puts the first decoy in hint 0 and the second in hint 2.
		switch(temp)
		{
			case 0:
				for ( int i = 0; i < fakeKeyCodes_1.Length; i++ )
        		{
           			keyCodeHint[ RandomHintNumber+1 ].text += fakeKeyCodes_1[ i ].ToString(); 
        		}
				// Both loops run to fakeKeyCodes_1.Length, so fakeKeyCodes_2 needs at least that
				// many entries.
				for ( int i = 0; i < fakeKeyCodes_1.Length; i++ )
        		{
           			keyCodeHint[ RandomHintNumber+2 ].text += fakeKeyCodes_2[ i ].ToString(); 
        		}
				break;
			case 1:
				for ( int i = 0; i < fakeKeyCodes_1.Length; i++ )
        		{
           			keyCodeHint[ RandomHintNumber-1 ].text += fakeKeyCodes_1[ i ].ToString(); 
        		}
				for ( int i = 0; i < fakeKeyCodes_1.Length; i++ )
        		{
           			keyCodeHint[ RandomHintNumber+1 ].text += fakeKeyCodes_2[ i ].ToString(); 
        		}
				break;
			case 2:
				for ( int i = 0; i < fakeKeyCodes_1.Length; i++ )
        		{
           			keyCodeHint[ RandomHintNumber-2 ].text += fakeKeyCodes_1[ i ].ToString(); 
        		}
				for ( int i = 0; i < fakeKeyCodes_1.Length; i++ )
        		{
           			keyCodeHint[ RandomHintNumber-1 ].text += fakeKeyCodes_2[ i ].ToString(); 
        		}
			break;
		}
	}


    public void keyCodePressed ( int temp )
    {
        // Presses beyond arrayLength are ignored, so the field never shows more digits than the
        // buffer holds.
        if ( arrayIndex < arrayLength )
        {
            keysPressed[ arrayIndex ] = temp; 
            textkeyCodeEnteredTextField.text += keysPressed[ arrayIndex ].ToString();
            arrayIndex++;
        }

        // This check runs on every press, including ones ignored above, so any press made while
        // the buffer is full enables confirm.
        if ( arrayIndex == keysPressed.Length )
        {
            confirmButton_Scene.interactable = true; 
        }
    }

    public void flushMemory ( )
    {
        Debug.Log ( "Code cancell Pressed" );

        
        textkeyCodeEnteredTextField.text = string.Empty;
        
        // The keys are disabled at once and come back after two seconds, while the rest of the
        // reset below runs right away.
        StartCoroutine(delayedKeyBehavior());
        
        keysPressed = null;
        arrayIndex = 0;
        confirmationIndex = 0;
        // The buffer is rebuilt with arrayLength slots, so the confirm button comes back once the
        // code is entered again.
        keysPressed = new int[ arrayLength ];
        CodeBox.color = Color.white;
        
        Debug.Log ( "Code cancell" );
    }
    
    IEnumerator delayedKeyBehavior()
    {
        for ( int i = 0; i < keys.Length; i++ )
        {
            keys[ i ].interactable = false;
        }
        
        yield return new WaitForSeconds ( 2.0f );
        
        for ( int i = 0; i < keys.Length; i++ )
        {
            keys[ i ].interactable = true;
        }
        Debug.Log ( "Code cancelled" );
    }

    public void confirmButton ( )
    {
        confirmButton_Scene.interactable = false;

        // confirmationIndex is not reset here, so a repeated confirm resumes at the digit that
        // last failed; only flushMemory sets it back to 0.
        for ( int i = 0 ; i < keysPressed.Length ; i ++ )
        {
            
            Debug.Log ( arrayIndex + " is code in for loop");

            if ( confirmationIndex < keysPressed.Length )
            {
                // Example: with code 4-7-2 and entry 4-7-5, positions 0 and 1 match,
                // confirmationIndex stops at 2 and the box turns red.
                if ( keysPressed[ confirmationIndex ] == vaultkeyCode[ confirmationIndex ] )
                {
                    confirmationIndex++;
                }
                else
                {
                    Debug.Log("before child in for loop");
                    CodeBox.color = Color.red; 
                    Debug.Log ( "after child in foor loop");
                    wrongKeyCode.Play(); 
                    break;
                }
            }
        }

        Debug.Log ( arrayIndex + " is arrayIndex " + confirmationIndex + " is confirmation Index");
        // Success needs every entered digit to match, since arrayIndex is the number entered; in
        // the example 2 differs from 3, so Keypaddoff never starts.
        if ( confirmationIndex == arrayIndex )
        {
            Debug.Log("before child");

            CodeBox.color = Color.green;

            Debug.Log ( "after child");
            rightKeyCode.Play(); 
            Debug.Log ( "Code confirmed" ); 


            StartCoroutine(Keypaddoff());

            
        }
    }
    /// <summary>
    /// Deactivating the object after half a second hides the keypad. It also stops any coroutines
    /// still running on it. The success sound plays until then.
    /// </summary>
    public IEnumerator Keypaddoff()
    {
        yield return new WaitForSeconds(0.5f);
        
        rightKeyCode.Stop();

        textkeyCodeEnteredTextField.text = string.Empty;
        CodeBox.color = Color.white;
        Debug.Log("Off mai");
        gameObject.SetActive(false);
        

    }
}

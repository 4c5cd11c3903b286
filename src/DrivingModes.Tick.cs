/*
 * Runs the per-frame logic of a drive-mode script: OnTick processes menus, caches the player and
 * vehicle, and for vehicles passing isVehicleSpecial applies values, auto-engine control, mode
 * selection and the mode list HUD, otherwise resetting modeCounter to 0. Keyboard presses are
 * debounced through the shared InputWaitTimer, which SetupInputWait pushes 100 ms past
 * Game.GameTime and isAllowedKeypress checks. Gamepad presses instead need the modifier held plus
 * a disabled just-pressed control. modeCounter cycles from -2 to 2 and picks which of five labels
 * DrawHUD highlights, while camCurrentMode cycles from 0 to 3 and drives CamOn.
 */
using System;
using System.Windows.Forms;
using GTA;
using GTA.Native;
using NativeUI;

namespace DrivingModes
{
    public partial class DrivingModes : Script
    {
        /// <summary>
        /// Cycles modeCounter through -2, -1, 0, 1, 2 and wraps from 2 back to -2, so from 1 it
        /// becomes 2 and from 2 it becomes -2. Vehicle values are re-read only while the vehicle
        /// editor menu is closed, and the current speed is stored in CurrentSpeed at the moment of
        /// the switch.
        /// </summary>
        void switchDriveModeNow()
        {
            if (modeCounter < 2)
            {
                modeCounter++;
            }
            else
            {
                modeCounter = -2;
            }

            if (!(EditVehValues.Visible))
            {
                ReadVehicleValues();
            }
            
            CurrentSpeed = veh.Speed;
                        
            // Only keyboard input needs the debounce. The gamepad path uses IsDisabledControlJustPressed,
            // which already fires once per press, while IsKeyPressed stays true for every frame
            // the key is held.
            if(isKeyboardInput())
            {
               SetupInputWait();
            }
            GetHudSettings();
        }
                
        /// <summary>
        /// Returns true when a mode switch is requested this frame. With keyboard input the mode
        /// key must be down and the debounce window must have passed. With a gamepad the modifier
        /// must be held and the switch button newly pressed.
        /// </summary>
        bool driveSwitch()
        {
            if (isKeyboardInput())
            {
                if (Game.IsKeyPressed(modeSwitchKey))
                {
                    if (isAllowedKeypress())
                    {
                        return true;
                    }
                    return false;
                }
            }
            else
            {
                if (Game.IsControlPressed(2, gamepadModifierButton))
                {
                    // Disabling the switch button for this frame stops the game from acting on it.
                    // IsDisabledControlJustPressed still reports the press, so the button serves
                    // only as the mode switch while the modifier is held.
                    Game.DisableControlThisFrame(2, gamepadSwitchButton);
                    if (Game.IsDisabledControlJustPressed(2, gamepadSwitchButton))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Same input rules as driveSwitch, but using the camera key and the gamepad camera button.
        /// </summary>
        bool camSwitch()
        {
            if (isKeyboardInput())
            {
                if (Game.IsKeyPressed(CamSwitchKey))
                {
                    if (isAllowedKeypress())
                    {
                        return true;
                    }
                    return false;
                }

            }
            else
            {
                if (Game.IsControlPressed(2, gamepadModifierButton))
                {
                    Game.DisableControlThisFrame(2, gamepadCamSwitchButton);
                    if (Game.IsDisabledControlJustPressed(2, gamepadCamSwitchButton))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// When a camera switch is requested it advances the mode and shows its name and settings.
        /// CamOn is recomputed on every call whether or not a switch happened: mode 0 sets it
        /// false, and modes 1 to 3 set it true.
        /// </summary>
        void camSwitchIsPressed()
        {
            if(camSwitch())
            {
                switchCamsNow();
                showCurrentCamMode();
                showCurrentCamSettings();
            }

            if (camCurrentMode > 0)
            {
                CamOn = true;
            }
            else
            {
                CamOn = false;
            }
        }
        
        /// <summary>
        /// Steps camCurrentMode 0, 1, 2, 3 and back to 0. Camera settings are reloaded only while
        /// the camera editor is closed, and both accumulated offset sums are zeroed on each switch.
        /// </summary>
        void switchCamsNow()
        {
            if (camCurrentMode < 3)
            {
                camCurrentMode += 1;
            }
            else
            {
                camCurrentMode = 0;
            }
            
            if(!(CamEditor.Visible))
            {
                GetCamSettings();
            }

            LeftRightSum = 0;
            UpDownSum = 0;

            if(isKeyboardInput())
            {
                SetupInputWait();
            }
        }
        
        /// <summary>
        /// True only while the vehicle editor menu is visible and an exit input is seen. The
        /// cinematic camera control is edge-triggered, while the menu, Back and Escape keys are
        /// level checks that stay true for every frame they are held.
        /// </summary>
        bool justExitVehEditMenu()
        {
            if (EditVehValues.Visible)
            {
                if (Game.IsControlJustPressed(2, GTA.Control.VehicleCinCam) || Game.IsKeyPressed(MenuKey)
                    || Game.IsKeyPressed(Keys.Back) || Game.IsKeyPressed(Keys.Escape) )
                {                    
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same exit test as justExitVehEditMenu, applied to the HUD editor menu.
        /// </summary>
        bool justExitHUDMenu()
        {
            if(HUDeditor.Visible)
            {
                if (Game.IsControlJustPressed(2, GTA.Control.VehicleCinCam) || Game.IsKeyPressed(MenuKey)
                    || Game.IsKeyPressed(Keys.Back) || Game.IsKeyPressed(Keys.Escape))
                {                    
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same exit test again, applied to the camera editor menu.
        /// </summary>
        bool justExitCamMenu()
        {
            if(CamEditor.Visible)
            {
                if (Game.IsControlJustPressed(2, GTA.Control.VehicleCinCam) || Game.IsKeyPressed(MenuKey)
                    || Game.IsKeyPressed(Keys.Back) || Game.IsKeyPressed(Keys.Escape))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Both the arrow key and the gamepad left control pass through the keyboard debounce
        /// timer. This method does not arm the timer itself, so without a SetupInputWait call
        /// elsewhere, a held input returns true on every frame.
        /// </summary>
        bool isPressingLeft()
        {
            if (Game.IsKeyPressed(Keys.Left) || Game.IsControlPressed(2, GTA.Control.PhoneLeft))
            {
                if (isAllowedKeypress())
                {
                    return true;
                }
                return false;
            }

            return false;
        }
        
        /// <summary>
        /// Mirror of isPressingLeft for the right arrow key and the gamepad right control, with the
        /// same shared debounce timer.
        /// </summary>
        bool isPressingRight()
        {
            if (Game.IsKeyPressed(Keys.Right) || Game.IsControlPressed(2, GTA.Control.PhoneRight))
            {
                if (isAllowedKeypress())
                {                    
                    return true;
                }
                return false;
            }
            return false;
        }
        
        /// <summary>
        /// Not debounced, so it returns true on every frame that Shift or sprint is held.
        /// </summary>
        bool isHoldingSpeedKey()
        {            
            if (Game.IsKeyPressed(Keys.ShiftKey) || Game.IsControlPressed(2, GTA.Control.Sprint))
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Any input mode other than mouse and keyboard is treated as gamepad by every caller here.
        /// </summary>
        bool isKeyboardInput()
        {
            if (Game.CurrentInputMode == InputMode.MouseAndKeyboard)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The comparison is strict. If SetupInputWait ran at GameTime 5000, the timer is 5100 and
        /// presses are accepted from 5101 on.
        /// </summary>
        bool isAllowedKeypress()
        {
            if (Game.GameTime > InputWaitTimer)
            {
                return true;
            }
            return false;
        }

        void SetupInputWait()
        {
            InputWaitTimer = Game.GameTime + 100;
        }

        bool isEngineOn()
        {
            return Function.Call<bool>(Hash.GET_IS_VEHICLE_ENGINE_RUNNING, veh);
        }

        /// <summary>
        /// True only when the vehicle is nearly stopped (speed below 1) and neither accelerate nor
        /// brake is held. Holding either pedal at a standstill therefore keeps the engine from
        /// being shut off.
        /// </summary>
        bool canHaltEngine()
        {
            if(veh.Speed < 1)
            {
                if (Game.IsControlPressed(2, GTA.Control.VehicleAccelerate))
                {
                    return false;
                }
                if (Game.IsControlPressed(2, GTA.Control.VehicleBrake))
                {
                    return false;
                }
                return true;
            } 
            return false;
        }
        
        /// <summary>
        /// Shuts the engine off when the vehicle is stopped and idle, then restarts it on pedal
        /// input. The engine state is read again after the halt step, so an engine switched off
        /// this frame stays off unless a pedal is held. Because canHaltEngine is false while a
        /// pedal is held, the two steps never act in the same frame.
        /// </summary>
        void ControlEngine()
        {
            if (canHaltEngine())
            {
                // An engine that is already off gets the off call repeated with the instant flag
                // set. A running engine is switched off without it.
                if (isEngineOn()==false)
                {
                    if(!Game.IsControlPressed(2, GTA.Control.VehicleAccelerate))
                    {
                        Function.Call(Hash.SET_VEHICLE_ENGINE_ON, veh, false, true);
                    }
                }
                else
                {
                    Function.Call(Hash.SET_VEHICLE_ENGINE_ON, veh, false, false);
                }
            }
           
            if (isEngineOn()==false)
            {
                // Either accelerate or brake restarts the engine instantly, so reversing from a
                // standstill also wakes it.
                if ( Game.IsControlPressed(2,GTA.Control.VehicleAccelerate) || Game.IsControlPressed(2,GTA.Control.VehicleBrake) )
                {
                    Function.Call(Hash.SET_VEHICLE_ENGINE_ON, veh, true, true);
                }
            }
            
        }

        /// <summary>
        /// Draws the background rectangle, whose DRAW_RECT position is its centre, and then five
        /// labels stacked at ModeNameYPos plus k times ModeNameOffset for k from 0 to 4. Label k
        /// maps to modeCounter k-2. For example, modeCounter 1 highlights the fourth label at three
        /// offsets down, in the selected colour, while the rest use the unselected colour.
        /// </summary>
        void DrawHUD()
        {
            Function.Call(Hash.DRAW_RECT, BgXpos, BgYpos, BgWidth, BgHeight, bgR, bgG, bgB, bgA);

            // Native text settings apply only to the next draw command. That is why scale, font,
            // colour and edge are set again before each label.
            Function.Call(Hash.SET_TEXT_SCALE, 0.4f, FontSize);
            Function.Call(Hash.SET_TEXT_FONT, FontType);
            if (modeCounter == -2)
            {
                Function.Call(Hash.SET_TEXT_COLOUR, selR, selG, selB, selA);
            }
            else
            {
                Function.Call(Hash.SET_TEXT_COLOUR, unselR, unselG, unselB, unselA);
            }
            Function.Call(Hash.SET_TEXT_EDGE, 0, 0, 0, 0, 0);
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_TEXT, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "Eco Pro");
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_TEXT, ModeNameXPos, ModeNameYPos);
            
            Function.Call(Hash.SET_TEXT_SCALE, 0.4f, FontSize);
            Function.Call(Hash.SET_TEXT_FONT, FontType);
            if (modeCounter == -1)
            {
                Function.Call(Hash.SET_TEXT_COLOUR, selR, selG, selB, selA);
            }
            else
            {
                Function.Call(Hash.SET_TEXT_COLOUR, unselR, unselG, unselB, unselA);
            }
            Function.Call(Hash.SET_TEXT_EDGE, 0, 0, 0, 0, 0);
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_TEXT, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "Comfort");
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_TEXT, ModeNameXPos, ModeNameYPos + ModeNameOffset);
            
            Function.Call(Hash.SET_TEXT_SCALE, 0.4f, FontSize);
            Function.Call(Hash.SET_TEXT_FONT, FontType);
            if (modeCounter == 0)
            {
                Function.Call(Hash.SET_TEXT_COLOUR, selR, selG, selB,selA);
            }
            else
            {
                Function.Call(Hash.SET_TEXT_COLOUR, unselR, unselG, unselB, unselA);
            }
            Function.Call(Hash.SET_TEXT_EDGE, 0, 0, 0, 0, 0);
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_TEXT, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "Default");
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_TEXT, ModeNameXPos, ModeNameYPos + ModeNameOffset + ModeNameOffset);

            Function.Call(Hash.SET_TEXT_SCALE, 0.4f, FontSize);
            Function.Call(Hash.SET_TEXT_FONT, FontType);
            if (modeCounter == 1)
            {
                Function.Call(Hash.SET_TEXT_COLOUR, selR, selG, selB, selA);
            }
            else
            {
                Function.Call(Hash.SET_TEXT_COLOUR, unselR, unselG, unselB, unselA);
            }
            Function.Call(Hash.SET_TEXT_EDGE, 0, 0, 0, 0, 0);
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_TEXT, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "Sport");
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_TEXT, ModeNameXPos, ModeNameYPos + ModeNameOffset + ModeNameOffset + ModeNameOffset);

            Function.Call(Hash.SET_TEXT_SCALE, 0.4f, FontSize);
            Function.Call(Hash.SET_TEXT_FONT, FontType);
            if (modeCounter == 2)
            {
                Function.Call(Hash.SET_TEXT_COLOUR, selR, selG, selB, selA);
            }
            else
            {
                Function.Call(Hash.SET_TEXT_COLOUR, unselR, unselG, unselB, unselA);
            }
            Function.Call(Hash.SET_TEXT_EDGE, 0, 0, 0, 0, 0);
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_TEXT, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, "Sport+");
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_TEXT, ModeNameXPos, ModeNameYPos + ModeNameOffset + ModeNameOffset + ModeNameOffset + ModeNameOffset);

        }

        /// <summary>
        /// Called once per frame. Menus are processed first so their visibility flags are current
        /// for the checks below, and the player and vehicle references are refreshed on every tick.
        /// </summary>
        private void OnTick(object sender, EventArgs e)
        {
            if(modMenuPool != null)
            {
                modMenuPool.ProcessMenus();
            }

            player = Game.Player.Character;
            
            if (player.IsInVehicle())
            {
                veh = player.CurrentVehicle;

                // Both calls run on every frame spent in any vehicle, before the isVehicleSpecial
                // check.
                SetupCameraOnce();
                getMemOffsets();
                
                if (isVehicleSpecial(veh))
                {
                    // Vehicle values are managed before the max speed, torque and engine power are
                    // applied, and the mode is decided before switch input and HUD drawing. The
                    // HUD therefore shows the state after this frame's changes.
                    ManageVehicleValues();
                    
                    ApplyRelevantMaxSpeed();
                    ApplyRelevantTorque();
                    ApplyRelevantEngPower();

                    if (canUseAutoEngine)
                    {
                        ControlEngine();
                    }

                    
                    DecideMode();
                    switchIsPressed();
                    DrawHUD();                  
                }
                else
                {
                    //reset if not in special vehicle
                    if (EditVehValues.Visible)
                    {
                        // The subtitle lasts only 10 ms, but because it is re-shown on every tick
                        // it stays up for as long as the menu is open.
                        GTA.UI.ShowSubtitle("This vehicle does not have a settings file!", 10);
                    }

                    if (CamEditor.Visible)
                    {
                        GTA.UI.ShowSubtitle("This vehicle does not have a settings file!", 10);
                    }

                    if (HUDeditor.Visible)
                    {
                        // Drawing the HUD here lets the HUD editor show its layout even in
                        // vehicles without settings.
                        DrawHUD();
                    }
                    
                    // Setting modeCounter to 0 selects the third label in the mode list, so the
                    // next special vehicle starts from that mode.
                    modeCounter = 0;

                }
            }
            else
            {
                //if player not in a vehicle then reset variables to no-affect player
                DefaultfSteeringLock = 0;
                
                if (EditVehValues.Visible)
                {
                    GTA.UI.ShowSubtitle("You are not in a vehicle!", 10);
                }
                
                if (CamEditor.Visible)
                {
                    GTA.UI.ShowSubtitle("You are not in a vehicle!", 10);
                }
                
                if (HUDeditor.Visible)
                {
                    DrawHUD();
                }


                modeCounter = 0;
            }

            // The HUD, the camera handling and the aim behaviour run on every tick, whether or not
            // the player is in a vehicle.
            ManageHUD();
            ManageCam();

            EnableBehindAimNow();
        }
    }  

}
